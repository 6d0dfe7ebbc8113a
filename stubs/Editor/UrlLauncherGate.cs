// Stand-in for the native engine's web page launcher: it keeps each page it is asked to open and
// opens none. A redirect link is the address of the engine's redirect service (the ObsaDexRedirectServer
// environment variable, else https://www.obsadex.com/redirect) with a query naming the target.
using System;
using System.Collections.Generic;
using InteropDependencies.DevStageLive;
using InteropDependencies.ExternalWebAccess;

namespace Editor
{
    public class UrlLauncherGate : IUrlLauncherGate
    {
        public List<string> Launched { get; } = new List<string>();

        /// <summary>
        /// The environment variable holding the address of the engine's redirect service.
        /// </summary>
        public const string RedirectServerSetting = "ObsaDexRedirectServer";

        public ServerEnvironment ServerEnvironment { get; private set; }

        public string GetRedirectUrl(UrlLauncherTarget target) => (Environment.GetEnvironmentVariable(RedirectServerSetting) ?? "https://www.obsadex.com/redirect") + "?target=" + target;

        public void LaunchUrl(string url) => Launched.Add(url);

        public void LaunchTarget(string redirectTarget) => Launched.Add(redirectTarget);

        public void LaunchOnlineHelp(HelpTopics helpTopic) => Launched.Add(helpTopic.ToString());

        public void LaunchOnlineHelp(string redirectTarget) => Launched.Add(redirectTarget);

        public void LaunchSupport() => Launched.Add(nameof(LaunchSupport));

        public void LaunchMyAccount() => Launched.Add(nameof(LaunchMyAccount));

        public void LaunchFirstRunUrl() => Launched.Add(nameof(LaunchFirstRunUrl));

        public void LaunchDownloadMoreAssets() => Launched.Add(nameof(LaunchDownloadMoreAssets));

        public void LaunchDownloadMoreTemplates() => Launched.Add(nameof(LaunchDownloadMoreTemplates));

        public void LaunchDownloadMoreDeviceFrames() => Launched.Add(nameof(LaunchDownloadMoreDeviceFrames));

        public void LaunchMissingDeviceFrameLearnMore() => Launched.Add(nameof(LaunchMissingDeviceFrameLearnMore));

        public void LaunchUsageDataMoreInfo() => Launched.Add(nameof(LaunchUsageDataMoreInfo));

        public void LaunchUnsupportedGPULearnMore() => Launched.Add(nameof(LaunchUnsupportedGPULearnMore));

        public void LaunchUseGpuEncodingLearnMore() => Launched.Add(nameof(LaunchUseGpuEncodingLearnMore));

        public void LaunchUpgradeAvailableLearnMore() => Launched.Add(nameof(LaunchUpgradeAvailableLearnMore));

        public void LaunchSmartPlayerLearnMore() => Launched.Add(nameof(LaunchSmartPlayerLearnMore));

        public void LaunchKeyboardShortcutsPoster() => Launched.Add(nameof(LaunchKeyboardShortcutsPoster));

        public void LaunchSnagitWebsite() => Launched.Add(nameof(LaunchSnagitWebsite));

        public void LaunchAssetServiceContactUs() => Launched.Add(nameof(LaunchAssetServiceContactUs));

        public void LaunchAIPolicy() => Launched.Add(nameof(LaunchAIPolicy));

        public void SetServerEnvironment(ServerEnvironment environment) => ServerEnvironment = environment;
    }
}
