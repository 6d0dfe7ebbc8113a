/*
 * Reacts to a clicked notification by asking the download mediator to show the downloads list, but
 * only for notifications in the asset store downloads group.
 */
using WPFCommonFiles.Notifications;
using System;
using System.Collections.Specialized;

namespace WPFCommonFiles.DownloadAssets
{
    public class AssetStoreDownloadNotificationListener : INotificationListener
    {
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;

        public AssetStoreDownloadNotificationListener(IAssetServiceDownloadMediator assetServiceDownloadMediator)
        {
            _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
        }


        public void NotificationActivated(NameValueCollection notificationArguments)
        {
            var group = notificationArguments["Group"];

            // Download notifications carry Group=AssetStoreDownloadsGroup as a launch parameter;
            // any other group, or a missing key, returns without action.
            if (group != "AssetStoreDownloadsGroup")
            {
                return;
            }
            _assetServiceDownloadMediator.ShowDownloadsList();
        }
    }
}
