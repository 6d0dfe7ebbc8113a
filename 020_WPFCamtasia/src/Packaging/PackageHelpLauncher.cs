/*
 * Opens online help when the asset download mediator raises LocatePackageRequested. The
 * subscription is made in the constructor, so constructing an instance is enough to wire it up.
 */
using InteropDependencies.ExternalWebAccess;
using System;
using WPFCommonFiles.DownloadAssets;

namespace WPFCamtasia.Packaging
{
    public class PackageHelpLauncher
    {
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
        /// <summary>
        /// Both dependencies are required; a null argument throws before the subscription is made.
        /// </summary>
        public PackageHelpLauncher(IUrlLauncherGate urlLauncherGate, IAssetServiceDownloadMediator assetServiceDownloadMediator)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));

            _assetServiceDownloadMediator.LocatePackageRequested += AssetServiceDownloadMediator_LocatePackageRequested;
        }

        private void AssetServiceDownloadMediator_LocatePackageRequested(object sender, EventArgs e)
        {
            // The topic opened is HelpTopics.RecommendedDateFormatSetting, and the event arguments
            // are ignored.
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.RecommendedDateFormatSetting);
        }
    }
}
