/*
 * Downloads one offered update as a state of the updater state machine and reports the outcome to
 * the state controller. Activation subscribes to the updater's completion and error events,
 * creates a per-version folder under the temp folder, and starts the download with this object as
 * the progress sink. It then awaits a TaskCompletionSource that the event handlers complete.
 * Deactivation unsubscribes and drops that source. A download that finishes or fails afterwards is
 * ignored, because the awaited source no longer matches.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Prism.Mvvm;
using SharedManagedTypes.Logging;
using SystemInterface.IO;
using TorroTro;

namespace WPFCommonFiles.Updater.States
{
    /// <summary>
    /// Downloads the offered update into a folder under the user's temp folder, reporting progress
    /// through Progress; a finished download is ready to install, a failed one returns to Idle.
    /// Leaving the state stops listening to the download.
    /// </summary>
    public class DownloadingUpdaterState : BindableBase, IAsyncUpdaterState, IProgress<int>
    {
        private readonly IUpdaterStateController _updaterStateController;
        private readonly IDirectory _directory;
        private readonly IUpdater _updater;
        private readonly IUpdaterAnalyticsTracker _updaterAnalyticsTracker;
        private readonly IErrorLogger _errorLogger;
        private readonly Version _updateVersion;
        private readonly UpdateResponse _updateResponse;
        /// <summary>
        /// The source for the current activation. It is null after Deactivate, and ActivateAsync
        /// compares it by reference to tell whether its own activation is still current.
        /// </summary>
        private TaskCompletionSource<DownloadResult> _download;

        public DownloadingUpdaterState(
            IUpdaterStateController updaterStateController,
            IDirectory directory,
            IUpdater updater,
            IUpdaterAnalyticsTracker updaterAnalyticsTracker,
            IErrorLogger errorLogger,
            Version updateVersion,
            UpdateResponse updateResponse)
        {
            _updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _updater = updater ?? throw new ArgumentNullException(nameof(updater));
            _updaterAnalyticsTracker = updaterAnalyticsTracker ?? throw new ArgumentNullException(nameof(updaterAnalyticsTracker));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _updateVersion = updateVersion ?? throw new ArgumentNullException(nameof(updateVersion));
            _updateResponse = updateResponse ?? throw new ArgumentNullException(nameof(updateResponse));
        }

        private int _progress;
        public int Progress
        {
            get => _progress;
            // SetProperty raises PropertyChanged only when the value actually changes, so repeated
            // reports of the same percentage notify nothing.
            private set => SetProperty(ref _progress, value);
        }

        /// <summary>
        /// The updater calls this method through IProgress&lt;int&gt;, because StartDownload
        /// receives this object.
        /// </summary>
        public void Report(int value)
        {
            Progress = value;
        }

        public async Task ActivateAsync()
        {
            _updaterAnalyticsTracker.DownloadUpdateCount();
            // The local copy is what this activation waits on. Comparing it with the field later
            // detects a Deactivate, or a newer activation, in the meantime.
            var download = new TaskCompletionSource<DownloadResult>();
            _download = download;
            // The handlers are attached before StartDownload, so a download that completes or
            // fails immediately is still seen.
            _updater.DownloadCompleted += OnDownloadCompleted;
            _updater.DownloadError += OnDownloadError;

            DownloadResult downloadResult;
            try
            {
                // For example, version 5.2.1 downloads into the temp folder under Updates\5.2.1.
                // Each version gets its own folder.
                string downloadFolder = Path.Combine(Path.GetTempPath(), NeverTranslateNS.NeverTranslateClass.NeverTranslate("Updates"), _updateVersion.ToString());
                _directory.CreateDirectory(downloadFolder);
                _updater.StartDownload(new DownloadOptions(downloadFolder), _updateResponse, this);
                // The wait ends when OnDownloadCompleted sets the result or OnDownloadError sets
                // the exception. Folder or start failures throw here directly.
                downloadResult = await download.Task;
            }
            catch (Exception e)
            {
                _updaterAnalyticsTracker.DownloadUpdateFailed(e.Message);
                _errorLogger.LogException(e);
                // A failure switches to idle only if this activation is still the current one.
                if (_download == download)
                {
                    _updaterStateController.SwitchToIdleState();
                }
                return;
            }

            // The state was left, or activated again, while downloading, so this result is
            // discarded.
            if (_download != download)
            {
                return;
            }

            _updaterAnalyticsTracker.DownloadUpdateSucceeded(_updateVersion.ToString());
            _updaterStateController.SwitchToReadyToInstallState(_updateVersion, downloadResult);
        }

        private void OnDownloadCompleted(object sender, DownloadCompletedArgs e)
        {
            // TrySetResult leaves an already completed source untouched instead of throwing. The
            // null check covers events that arrive after Deactivate.
            _download?.TrySetResult(e.DownloadResult);
        }

        private void OnDownloadError(object sender, DownloadErrorArgs e)
        {
            // The error text is wrapped as an exception, so the await in ActivateAsync throws it
            // into the failure path.
            _download?.TrySetException(new InvalidOperationException(e.Message));
        }

        public void Deactivate()
        {
            _updater.DownloadCompleted -= OnDownloadCompleted;
            _updater.DownloadError -= OnDownloadError;
            // Clearing the field both stops the handlers from completing anything and makes
            // ActivateAsync discard its result.
            _download = null;
        }

        /// <summary>
        /// A download is already running.
        /// </summary>
        public Task CheckForUpdatesAsync()
        {
            // A request to check while a download runs completes at once and does nothing.
            return Task.CompletedTask;
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            // Do nothing: the download has not finished
        }

        public void CancelUpdateOnExit()
        {
            // Do nothing
        }
    }
}
