/*
 * Defines how web pages are opened: fixed Launch methods for help, account, purchase, support and
 * download pages. Helper methods build a redirect URL for a target, append a query parameter, open
 * any URL, and read or set the server environment.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Gate to hold methods from Camtasia-Core for use in opening URLs.
    /// </summary>
    public interface IUrlLauncherGate
    {
        void LaunchOnlineHelp(HelpTopics helpTopic);
        void LaunchSaveProjectTipHelp();
        void LaunchSaveTemplateTipHelp();
        void LaunchTutorials();
        void LaunchFeedback();
        /// <summary>
        /// Overload of LaunchFeedback that also passes a token; LaunchMyAccount takes one too.
        /// </summary>
        void LaunchFeedback(string token);
        void LaunchRegister();
        void LaunchKeyLookup();
        void LaunchContactCustomerService();
        void LaunchMyAccount(string token);
        void LaunchObsaDexHome();
        void LaunchCamtasiaHome();
        void LaunchObsaDexProducts();
        void LaunchDownloadMoreAssets();
        void LaunchDownloadMoreTemplates();
        void LaunchSupport();
        void LaunchSupportedFileFormatsPage();
        void LaunchUsageDataMoreInfo();
        void LaunchPurchaseCamtasia();
        void LaunchDownloadMoreDeviceFrames();
        void LaunchMissingDeviceFrameLearnMore();
        void LaunchFirstRunUrl();
        void LaunchNewsletter();
        string GetRedirectUrl(UrlLauncherTarget target);
        /// <summary>
        /// Takes a url, a parameter name and its value and returns the resulting url; strings are
        /// immutable, so callers must use the return value.
        /// </summary>
        string AppendParameter(string url, string parameter, string value);
        void SetServerEnvironment(ServerEnvironment environment);
        void LaunchUrl(string url);
        ServerEnvironment GetServerEnvironment();
        string GetRedirectProductName();
    }
}
