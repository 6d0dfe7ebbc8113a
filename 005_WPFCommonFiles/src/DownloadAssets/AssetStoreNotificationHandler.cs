using Notifications;
using Notifications.NotificationBuilders;
using Notifications.NotificationDisplayers;
using System;
using System.Collections.Generic;
using System.IO;
using WPFSharedFiles;
using WPFElementsRes;
using NeverTranslateNS;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Class responsible for creating new notifications when a new download is started and update them accordingly.
    /// </summary>
    public class AssetStoreNotificationHandler
    {
        /// <summary>
        /// These keys link the progress bar fields in the notification content to the values pushed
        /// on each update, so the builder and the value dictionary must use the same names.
        /// </summary>
        private const string progressTitleKey = "progressTitleKey";
        private const string progressValueKey = "progressValueKey";
        private const string progressValueStringKey = "progressValueStringKey";
        private const string progressStatusKey = "progressStatusKey";

        private readonly object _activeNotificationsLock = new object();
        /// <summary>
        /// Maps each download id to its toast state. An entry exists from the start of a download
        /// until it is canceled, fails, is imported, or its toast disappears. The lock guards this
        /// dictionary and the shared bindings dictionary.
        /// </summary>
        private readonly Dictionary<Guid, ToastStatus> _activeNotifications = new Dictionary<Guid, ToastStatus>();
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
        /// <summary>
        /// One bindings dictionary is shared by all downloads and replaced on each start, so
        /// concurrent downloads update their toasts from whichever download started last.
        /// </summary>
        private Dictionary<string, string> _notifcationBindingsAndValues = new Dictionary<string, string>();

        private readonly global::Notifications.INotificationFactory _notificationFactory;
        private readonly WPFSharedFiles.IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly INotificationDisplayer _notificationDisplayer;

        /// <summary>
        /// Constructor. Subscribes to different events from the download mediator to keep track of the download action
        /// </summary>
        /// <param name="assetServiceDownloadMediator">The asset service download mediator</param>
        /// <param name="notificationFactory">The notifications factory</param>
        /// <param name="applicationMainWindowWrapper">The wrapper around the application's main window</param>
        public AssetStoreNotificationHandler(IAssetServiceDownloadMediator assetServiceDownloadMediator, INotificationFactory notificationFactory, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
            _notificationFactory = notificationFactory ?? throw new ArgumentNullException(nameof(notificationFactory));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            
            _notificationDisplayer = _notificationFactory.CreateNotificationDisplayer();
            // Subscribes before the mediator events so that activation state is tracked from the
            // first toast onward.
            _notificationDisplayer.ToastStatusChanged += OnToastStatusChanged;

            _assetServiceDownloadMediator.AssetDownloadStarted += OnAssetDownloadStarted;
            _assetServiceDownloadMediator.AssetDownloadProgressChanged += OnAssetDownloadProgressChanged;
            _assetServiceDownloadMediator.AssetDownloadCanceled += OnAssetDownloadCanceled;
            _assetServiceDownloadMediator.AssetDownloadFailed += OnAssetDownloadFailed;
            _assetServiceDownloadMediator.AssetDownloadImported += OnAssetDownloadImported;
        }

        /// <summary>
        /// triggered when the notification status has changed. It's used to keep track if a notification was activated
        /// by the user.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="e">The event parameters</param>
        private void OnToastStatusChanged(object? sender, ToastStatusEventArgs e)
        {
            lock (_activeNotificationsLock)
            {
                switch (e.Result)
                {
                    case ToastStatus.Activated:
                        // The tag is the download Guid string given to ShowUpdatableNotification;
                        // a tag that is not a Guid throws here.
                        Guid guid = new Guid(e.Tag);
                        // Only tracked downloads are marked, so an activation that arrives after
                        // completion does not re-add an entry.
                        if (_activeNotifications.ContainsKey(guid))
                        {
                            _activeNotifications[guid] = e.Result;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Triggered when a download request is started. This creates a new notification and updates the active notifications.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="downloadEventArgs">Information regarding the download's</param>
        private void OnAssetDownloadStarted(object? sender, AssetStoreDownloadBaseEventArgs downloadEventArgs)
        {
            lock (_activeNotificationsLock)
            {
                _notifcationBindingsAndValues = new Dictionary<string, string>()
                {
                    [progressTitleKey] = string.Empty,
                    [progressValueKey] = NeverTranslateClass.NeverTranslate("0"),
                    [progressValueStringKey] = string.Empty,
                    [progressStatusKey] = WPFElementsRes.Properties.Resources.IDS_Download_Starting
                };

                INotificationContentBuilder notificationBuilder = _notificationFactory.CreateNotificationContentBuilder();

                notificationBuilder.AddLaunchParameter("Group", "AssetStoreDownloadsGroup");
                notificationBuilder.AddText(string.Format(WPFElementsRes.Properties.Resources.IDS_Downloading_File, downloadEventArgs.DownloadFileName));
                notificationBuilder.AddBindableProgressBar(progressTitleKey, progressValueKey, progressValueStringKey, progressStatusKey);

                string notificationContent = notificationBuilder.GetContent();

                // Add throws if the same download id starts twice while its entry is still
                // tracked.
                _activeNotifications.Add(downloadEventArgs.Guid, ToastStatus.Created);

                _notificationDisplayer.ShowUpdatableNotification(downloadEventArgs.Guid.ToString(), "AssetStoreDownloadsGroup", notificationContent, _notifcationBindingsAndValues);
            }
        }

        /// <summary>
        /// Triggered when the current download has progressed. This updates the progress on the progress bar if the notification is still visible.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="progressChangedEventArgs">Information regarding the current state of the progress</param>
        private void OnAssetDownloadProgressChanged(object? sender, AssetStoreDownloadProgressChangedEventArgs progressChangedEventArgs)
        {
            lock (_activeNotificationsLock)
            {

                // Untracked or user-activated toasts are not updated further.
                if (!_activeNotifications.TryGetValue(progressChangedEventArgs.Guid, out ToastStatus state) || state == ToastStatus.Activated)
                {
                    return;
                }

                double percentage = 0d;
                if (progressChangedEventArgs.TotalBytesToBeReceived > 0)
                {
                    // The value is a fraction from 0 to 1, not a percentage; for example, 512 of
                    // 2048 bytes gives 0.25.
                    percentage = (double)progressChangedEventArgs.BytesReceived / progressChangedEventArgs.TotalBytesToBeReceived;
                }
                    
                string bytesReceivedTextual = BytesToStringFormatter.GetFormattedBytes(progressChangedEventArgs.BytesReceived);
                string bytesToBeReceivedTextual = BytesToStringFormatter.GetFormattedBytes(progressChangedEventArgs.TotalBytesToBeReceived);

                _notifcationBindingsAndValues[progressTitleKey] = string.Empty;
                // This uses the invariant culture, so the decimal separator is always a period.
                _notifcationBindingsAndValues[progressValueKey] = percentage.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _notifcationBindingsAndValues[progressValueStringKey] = string.Format(WPFElementsRes.Properties.Resources.IDS_Download_Progress, bytesReceivedTextual, bytesToBeReceivedTextual);
                _notifcationBindingsAndValues[progressStatusKey] = WPFElementsRes.Properties.Resources.IDS_Downloading;

                var updateAction = _notificationDisplayer.UpdateNotification(progressChangedEventArgs.Guid.ToString(), "AssetStoreDownloadsGroup", _notifcationBindingsAndValues);

                // The toast is gone, for example dismissed, so the download stops being tracked
                // and later updates are skipped.
                if (updateAction == UpdateResult.NotificationNotFound)
                {
                    _activeNotifications.Remove(progressChangedEventArgs.Guid);
                }
            }
        }

        /// <summary>
        /// Triggered on the cancelling of a download request. This creates a new notification for the cancelled download.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="downloadEventArgs">Information regarding the file that was cancelled</param>
        private void OnAssetDownloadCanceled(object? sender, AssetStoreDownloadBaseEventArgs downloadEventArgs)
        {
            lock (_activeNotificationsLock)
            {
                INotificationContentBuilder notificationBuilder = _notificationFactory.CreateNotificationContentBuilder();

                notificationBuilder.AddLaunchParameter("Group", "AssetStoreDownloadsGroup");
                notificationBuilder.AddText(string.Format(WPFElementsRes.Properties.Resources.IDS_Download_Canceled, Path.GetFileName(downloadEventArgs.DownloadFileName)));

                string notificationContent = notificationBuilder.GetContent();

                _notificationDisplayer.ShowNotification(downloadEventArgs.Guid.ToString(), "AssetStoreDownloadsGroup", notificationContent);
                _activeNotifications.Remove(downloadEventArgs.Guid);
            }
        }

        /// <summary>
        /// Triggered on the failing of a download request. This tracks if the notification for the failing download was activated and displays the downloads window if so.
        /// Otherwise it creates a new notification for the fail action.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="downloadEventArgs">The file information that failed to download</param>
        private void OnAssetDownloadFailed(object? sender, AssetStoreDownloadBaseEventArgs downloadEventArgs)
        {
            lock (_activeNotificationsLock)
            {
                string failedMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_Download_Failed, Path.GetFileName(downloadEventArgs.DownloadFileName));

                // An untracked id leaves the state at its default value, which is not Activated,
                // so a failure notification is still shown.
                _activeNotifications.TryGetValue(downloadEventArgs.Guid, out ToastStatus state);

                if (state == ToastStatus.Activated)
                {
                    // When the user clicked the progress toast, the app is brought forward with
                    // the downloads list open instead of showing another toast.
                    _applicationMainWindowWrapper.Unminimize();
                    _applicationMainWindowWrapper.Activate();
                    _assetServiceDownloadMediator.ShowDownloadsList();
                }
                else
                {
                    INotificationContentBuilder notificationBuilder = _notificationFactory.CreateNotificationContentBuilder();

                    notificationBuilder.AddLaunchParameter("Group", "AssetStoreDownloadsGroup");
                    notificationBuilder.AddText(failedMessage);

                    string notificationContent = notificationBuilder.GetContent();
                    _notificationDisplayer.ShowNotification(downloadEventArgs.Guid.ToString(), "AssetStoreDownloadsGroup", notificationContent);
                }

                _activeNotifications.Remove(downloadEventArgs.Guid);
            }
        }

        /// <summary>
        /// Triggered on the import of a file once the download is completed. This tracks if the notification for the download was activated and displays the downloads window if so.
        /// Otherwise it creates a new notification for the completed download action.
        /// </summary>
        /// <param name="sender">The object sending the trigger</param>
        /// <param name="downloadEventArgs">Information regarding the file, its location and its completed download status</param>
        private void OnAssetDownloadImported(object? sender, AssetStoreDownloadImportFinishedEventArgs downloadEventArgs)
        {
            lock (_activeNotificationsLock)
            {
                string editorCompletedMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_Download_Finished, Path.GetFileName(downloadEventArgs.DownloadFileName));
                string editorFailedMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_Download_Failed, Path.GetFileName(downloadEventArgs.DownloadFileName));

                string message = (downloadEventArgs.Status == DownloadStatus.Imported ? editorCompletedMessage : editorFailedMessage);

                // Unlike the failure handler, an import for an untracked download, such as one
                // whose toast was dismissed, shows nothing.
                if (!_activeNotifications.TryGetValue(downloadEventArgs.Guid, out ToastStatus status))
                {
                    return;
                }

                if (status == ToastStatus.Activated)
                {
                    _applicationMainWindowWrapper.Unminimize();
                    _applicationMainWindowWrapper.Activate();
                    _assetServiceDownloadMediator.ShowDownloadsList();
                }
                else
                {
                    INotificationContentBuilder notificationBuilder = _notificationFactory.CreateNotificationContentBuilder();

                    notificationBuilder.AddLaunchParameter("Group", "AssetStoreDownloadsGroup");
                    notificationBuilder.AddText(message);

                    if (downloadEventArgs.Status == DownloadStatus.Imported)
                    {
                        // Only a successful import invites a click; the click goes through the
                        // notification listener to the downloads list.
                        notificationBuilder.SetAttributionText(WPFElementsRes.Properties.Resources.IDS_Click_To_View_Location);
                    }

                    string toastNotification = notificationBuilder.GetContent();
                    _notificationDisplayer.ShowNotification(downloadEventArgs.Guid.ToString(), "AssetStoreDownloadsGroup", toastNotification);
                }
                _activeNotifications.Remove(downloadEventArgs.Guid);
            }
        }
    }
}
