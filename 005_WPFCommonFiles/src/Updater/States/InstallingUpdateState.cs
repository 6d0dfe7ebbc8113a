/*
 * Holds a downloaded update that is to be installed when the application exits. Activation
 * subscribes to the application exit event and deactivation unsubscribes, so the install runs only
 * while this state is current. On exit, the queued download is passed to the updater. Queuing
 * again replaces that download, and cancelling hands the queued version and download back to the
 * ready-to-install state.
 */
using System;
using System.Threading.Tasks;
using Prism.Events;
using SharedManagedTypes.Logging;
using TorroTro;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.Updater.States
{
    /// <summary>
    /// An update queued to install when the application exits. Cancelling returns the download to
    /// ready-to-install; queuing again replaces the queued download.
    /// </summary>
    public class InstallingUpdateState : ISyncUpdaterState
    {
        private readonly IUpdaterStateController _updaterStateController;
        private readonly IUpdater _updater;
        private readonly IErrorLogger _errorLogger;
        private readonly IEventAggregator _eventAggregator;
        private readonly Version _queuedVersion;
        /// <summary>
        /// This field is not readonly because QueueUpdateOnExit replaces the download. The version
        /// is fixed at construction.
        /// </summary>
        private DownloadResult _queuedUpdate;

        public InstallingUpdateState(
            IUpdaterStateController updaterStateController,
            IUpdater updater,
            IErrorLogger errorLogger,
            IEventAggregator eventAggregator,
            Version queuedVersion,
            DownloadResult queuedUpdate)
        {
            _updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
            _updater = updater ?? throw new ArgumentNullException(nameof(updater));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _queuedVersion = queuedVersion ?? throw new ArgumentNullException(nameof(queuedVersion));
            _queuedUpdate = queuedUpdate ?? throw new ArgumentNullException(nameof(queuedUpdate));
        }

        public void Activate()
        {
            // The method group subscribes this instance's InstallUpdateOnExit. Unsubscribe in
            // Deactivate must be given the same method to remove it.
            _eventAggregator.GetEvent<ApplicationExitEvent>().Subscribe(InstallUpdateOnExit);
        }

        public void Deactivate()
        {
            _eventAggregator.GetEvent<ApplicationExitEvent>().Unsubscribe(InstallUpdateOnExit);
        }

        private void InstallUpdateOnExit()
        {
            try
            {
                // Whichever download was queued last is installed.
                _updater.InstallUpdate(_queuedUpdate);
            }
            catch (UnableToInstallUpdateException e)
            {
                // Best effort: the application exits anyway
                _errorLogger.LogException(e);
            }
        }

        /// <summary>
        /// An update is already queued.
        /// </summary>
        public Task CheckForUpdatesAsync()
        {
            return Task.CompletedTask;
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            // A null download throws and leaves the current queued download in place.
            _queuedUpdate = downloadResult ?? throw new ArgumentNullException(nameof(downloadResult));
        }

        public void CancelUpdateOnExit()
        {
            // The version and download are passed on so the ready state can queue them again.
            _updaterStateController.SwitchToReadyToInstallState(_queuedVersion, _queuedUpdate);
        }
    }
}
