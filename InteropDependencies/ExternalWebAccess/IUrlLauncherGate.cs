using InteropDependencies.DevStageLive;

namespace InteropDependencies.ExternalWebAccess
{
    /// <summary>
    /// Gate through which the engine opens help pages and web addresses and resolves redirect targets.
    /// </summary>
    public interface IUrlLauncherGate
    {
        /// <summary>
        /// Returns the address for a target without opening it.
        /// </summary>
        string GetRedirectUrl(UrlLauncherTarget target);

        void LaunchUrl(string url);

        /// <summary>
        /// Opens the address that a redirect key (a plain string target) resolves to.
        /// </summary>
        void LaunchTarget(string redirectTarget);

        void LaunchOnlineHelp(HelpTopics helpTopic);

        void LaunchOnlineHelp(string redirectTarget);

        void LaunchSupport();

        void LaunchMyAccount();

        void LaunchFirstRunUrl();

        void LaunchDownloadMoreAssets();

        void LaunchDownloadMoreTemplates();

        void LaunchDownloadMoreDeviceFrames();

        void LaunchMissingDeviceFrameLearnMore();

        void LaunchUsageDataMoreInfo();

        void LaunchUnsupportedGPULearnMore();

        void LaunchUseGpuEncodingLearnMore();

        void LaunchUpgradeAvailableLearnMore();

        void LaunchSmartPlayerLearnMore();

        void LaunchKeyboardShortcutsPoster();

        void LaunchSnagitWebsite();

        void LaunchAssetServiceContactUs();

        void LaunchAIPolicy();

        /// <summary>
        /// Sets which server environment the addresses are built for.
        /// </summary>
        void SetServerEnvironment(ServerEnvironment environment);
    }
}
