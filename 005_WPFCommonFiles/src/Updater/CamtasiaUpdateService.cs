/*
 * Keeps one current updater state object and sends the public update operations to it, so what
 * they do depends on which state is active. Initialize picks the Idle or Disabled state from the
 * configuration, and the configuration change events reset the state the same way. The SwitchTo
 * methods create the states, and each state receives this service as its controller, which gives
 * it access to the other SwitchTo methods. Every switch deactivates the old state, stores the new
 * one and raises UpdaterStateChanged. Only after that is the new state activated, either
 * synchronously or by awaiting ActivateAsync.
 */
using InteropDependencies.DevStageLive;
using Prism.Events;
using SystemInterface.IO;
using TorroTro;
using WPFCommonFiles.Updater.States;
using WPFCommonFiles.Versioning;
using SharedManagedTypes.Logging;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCommonFiles.Updater
{
     public class CamtasiaUpdateService : ICamtasiaUpdateService, IUpdaterStateController
    {
        private readonly IUpdater _updater;
        private readonly IDirectory _directory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IErrorLogger _errorLogger;
        private readonly IUpdaterConfig _updaterConfig;
        private readonly IUpdaterAnalyticsTracker _updaterAnalyticsTracker;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly ICamtasiaVersionProvider _versionProvider;

        public CamtasiaUpdateService(
            IServerEnvironmentManager serverEnvironmentManager,
            IDirectory directory,
            IEventAggregator eventAggregator,
            IErrorLogger errorLogger,
            IUpdater updater,
            IUpdaterConfig updaterConfig,
            IUpdaterAnalyticsTracker updaterAnalyticsTracker,
            ICamtasiaVersionProvider versionProvider)
        {
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _updater = updater ?? throw new ArgumentNullException(nameof(updater));
            _updaterConfig = updaterConfig ?? throw new ArgumentNullException(nameof(updaterConfig));
            _updaterAnalyticsTracker = updaterAnalyticsTracker ?? throw new ArgumentNullException(nameof(updaterAnalyticsTracker));
            _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));

            // These are subscribed in the constructor, so a configuration change resets the state
            // even if Initialize has not run yet.
            _updaterConfig.EnableAutomaticUpdateCheckChanged += OnEnableAutomaticUpdateCheckChanged;
            _updaterConfig.UpdateRingChanged += OnUpdateRingChanged;
        }

        public void Initialize()
        {
            // Ring choice analytics is recorded only when automatic checking is on, but the reset
            // below runs either way.
            if (_updaterConfig.EnableAutomaticUpdateCheck)
            {
                _updaterAnalyticsTracker.StartupUpdateRingChoice(_updaterConfig.UpdateRing);
            }

            ResetUpdaterState(_updaterConfig.EnableAutomaticUpdateCheck);
        }

        private void ResetUpdaterState(bool enable)
        {
            if (enable)
            {
                SwitchToIdleState();
            }
            else
            {
                SwitchToDisabledState();
            }
        }

        /// <summary>
        /// This is null until Initialize or a configuration event first sets it, so
        /// CheckForUpdatesAsync, QueueUpdateOnExit and CancelUpdateOnExit need one of those to have
        /// run first.
        /// </summary>
        private IUpdaterState _updaterState;
        public event EventHandler<UpdaterStateChangedEventArgs> UpdaterStateChanged;

        private void ChangeStateImpl(IUpdaterState updaterState)
        {
            // The outgoing state is deactivated before the new one is stored or announced. On the
            // first switch there is no previous state, which is why the null-conditional call is
            // used.
            _updaterState?.Deactivate();
            _updaterState = updaterState;
            // The event is raised before the new state is activated, so subscribers such as the
            // banner view model receive the state before its activation runs.
            UpdaterStateChanged?.Invoke(this, new UpdaterStateChangedEventArgs
            {
                UpdaterState = _updaterState
            });
        }

        private void ChangeState(ISyncUpdaterState syncUpdaterState)
        {
            ChangeStateImpl(syncUpdaterState);
            syncUpdaterState.Activate();
        }

        private async Task ChangeStateAsync(IAsyncUpdaterState asyncUpdaterState)
        {
            ChangeStateImpl(asyncUpdaterState);
            // The returned task completes only when activation does, so callers of the async
            // SwitchTo methods wait for the whole activation.
            await asyncUpdaterState.ActivateAsync();
        }

        public async Task CheckForUpdatesAsync()
        {
            // The result depends entirely on the current state's own implementation.
            await _updaterState.CheckForUpdatesAsync();
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            _updaterState.QueueUpdateOnExit(downloadResult);
        }

        public void CancelUpdateOnExit()
        {
            _updaterState.CancelUpdateOnExit();
        }

        private void OnEnableAutomaticUpdateCheckChanged(object sender, EnableAutomaticUpdateCheckChangedEventArgs e)
        {
            ResetUpdaterState(e.Enabled);
        }

        private void OnUpdateRingChanged(object sender, UpdateRingChangedEventArgs e)
        {
            // The new ring carried in e is not used. The state is reset to Idle or Disabled from
            // the current enable flag, which replaces whatever state is active, including a
            // checking, downloading or ready state.
            ResetUpdaterState(_updaterConfig.EnableAutomaticUpdateCheck);
        }

        public async Task SwitchToCheckingStateAsync()
        {
            // A new state object is built on every switch, and earlier states are not reused.
            var checkingState = new CheckingUpdaterState(
                this,
                _updater,
                _updaterAnalyticsTracker,
                _errorLogger,
                _serverEnvironmentManager,
                _updaterConfig,
                _versionProvider);
            await ChangeStateAsync(checkingState);
        }

        public void SwitchToDisabledState()
        {
            var disabledState = new DisabledUpdaterState();
            ChangeState(disabledState);
        }

        public async Task SwitchToDownloadingStateAsync(Version updateVersion, UpdateResponse updateResponse)
        {
            var downloadingState = new DownloadingUpdaterState(
                this,
                _directory,
                _updater,
                _updaterAnalyticsTracker,
                _errorLogger,
                updateVersion,
                updateResponse);
            await ChangeStateAsync(downloadingState);
        }

        public void SwitchToIdleState()
        {
            // Idle gets only the controller and none of the updater services.
            var idleState = new IdleUpdaterState(this);
            ChangeState(idleState);
        }

        public void SwitchToReadyToInstallState(Version updateVersion, DownloadResult downloadResult)
        {
            var readyToInstallState = new ReadyToInstallUpdaterState(
                this,
                updateVersion,
                downloadResult);
            ChangeState(readyToInstallState);
        }

        /// <summary>
        /// Installing is a synchronous state, so it is activated right after the change event is
        /// raised.
        /// </summary>
        public void SwitchToInstallingUpdateState(Version queuedVersion, DownloadResult queuedUpdate)
        {
            var installingUpdateState = new InstallingUpdateState(
                this,
                _updater,
                _errorLogger,
                _eventAggregator,
                queuedVersion,
                queuedUpdate);
            ChangeState(installingUpdateState);
        }
    }
}
