/*
 * Runs one update check as a state of the updater state machine. Activation records the check,
 * points the updater at the server for the current environment, and asks for updates using this
 * product's full version and configured ring. The answer then moves the controller on: a strictly
 * newer version goes to the downloading state with the server's response, while no update or an
 * error goes back to idle. Deactivate clears the active flag, so a response that arrives after the
 * state was left changes nothing. The other updater requests are no-ops while a check runs.
 */
using System;
using System.Threading.Tasks;
using InteropDependencies.DevStageLive;
using SharedManagedTypes.Logging;
using TorroTro;
using WPFCommonFiles.Versioning;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCommonFiles.Updater.States
{
    /// <summary>
    /// Asks the update server, for the server environment and ring set now, whether a version newer
    /// than this one is offered: a newer one is downloaded, anything else (no update, a failure)
    /// returns to Idle. A result arriving after the state was left is dropped.
    /// </summary>
    public class CheckingUpdaterState : IAsyncUpdaterState
    {
        private readonly IUpdaterStateController _updaterStateController;
        private readonly IUpdater _updater;
        private readonly IUpdaterAnalyticsTracker _updaterAnalyticsTracker;
        private readonly IErrorLogger _errorLogger;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly IUpdaterConfig _updaterConfig;
        private readonly ICamtasiaVersionProvider _versionProvider;
        /// <summary>
        /// This flag is set on activation and cleared by Deactivate. It is checked after the await
        /// so that a late result does not switch states that have already moved on.
        /// </summary>
        private bool _isActive;

        public CheckingUpdaterState(
            IUpdaterStateController updaterStateController,
            IUpdater updater,
            IUpdaterAnalyticsTracker updaterAnalyticsTracker,
            IErrorLogger errorLogger,
            IServerEnvironmentManager serverEnvironmentManager,
            IUpdaterConfig updaterConfig,
            ICamtasiaVersionProvider versionProvider)
        {
            _updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
            _updater = updater ?? throw new ArgumentNullException(nameof(updater));
            _updaterAnalyticsTracker = updaterAnalyticsTracker ?? throw new ArgumentNullException(nameof(updaterAnalyticsTracker));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _updaterConfig = updaterConfig ?? throw new ArgumentNullException(nameof(updaterConfig));
            _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
        }

        public async Task ActivateAsync()
        {
            // The flag is set before anything is awaited, so a Deactivate during the request is
            // always seen afterwards.
            _isActive = true;
            _updaterAnalyticsTracker.CheckForUpdateCount();
            // The server address must be set before the request, because the check is sent to
            // whatever ServerUri holds.
            _updater.ServerUri = GetServerUri(_serverEnvironmentManager.ServerEnvironment);

            // An exception here, or in building ProductInfo, is outside the try and propagates to
            // the caller of ActivateAsync.
            Version currentVersion = _versionProvider.GetFullVersion();
            var productInfo = new ProductInfo(CurrentVersion.VersionConstants.ProductName, currentVersion)
            {
                Ring = _updaterConfig.UpdateRing
            };

            UpdateResponse updateResponse;
            try
            {
                // Only the network call is guarded. A failure is tracked with its message, logged,
                // and handled below.
                updateResponse = await _updater.CheckForUpdatesAsync(productInfo);
            }
            catch (Exception e)
            {
                _updaterAnalyticsTracker.CheckForUpdateFailed(e.Message);
                _errorLogger.LogException(e);
                // Even a failure does not switch states if the state was deactivated while
                // waiting.
                if (_isActive)
                {
                    _updaterStateController.SwitchToIdleState();
                }
                return;
            }

            // A late success after Deactivate is dropped without tracking anything.
            if (!_isActive)
            {
                return;
            }

            Version updateVersion = updateResponse?.Version;
            // Equal or older versions count as no update. For example, current 5.2.0 with offered
            // 5.1.9 or 5.2.0 goes to idle, while 5.2.1 is downloaded. A null response is treated
            // the same as no update.
            if (updateVersion == null || updateVersion <= currentVersion)
            {
                _updaterAnalyticsTracker.CheckForUpdateSucceeded(NeverTranslateNS.NeverTranslateClass.NeverTranslate("No update"));
                _updaterStateController.SwitchToIdleState();
                return;
            }

            _updaterAnalyticsTracker.CheckForUpdateSucceeded(updateVersion.ToString());
            // The full response is handed on because the downloading state needs it to start the
            // download.
            await _updaterStateController.SwitchToDownloadingStateAsync(updateVersion, updateResponse);
        }

        /// <summary>
        /// Any environment other than Stage or Dev, including values not listed, uses the live server.
        /// </summary>
        private static Uri GetServerUri(ServerEnvironment serverEnvironment)
        {
            // Only Stage and Dev get their own servers.
            switch (serverEnvironment)
            {
                case ServerEnvironment.Stage:
                    return new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater-stage.example/updates/updates.asmx"));
                case ServerEnvironment.Dev:
                    return new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater-dev.example/updates/updates.asmx"));
                default:
                    return new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://updater.example/updates/updates.asmx"));
            }
        }

        public void Deactivate()
        {
            // Only the flag is cleared. A request in flight is not cancelled, and its result is
            // dropped when it returns.
            _isActive = false;
        }

        /// <summary>
        /// A check is already running.
        /// </summary>
        public Task CheckForUpdatesAsync()
        {
            // A check requested while one is already running completes at once without starting
            // another.
            return Task.CompletedTask;
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            // Do nothing: nothing is downloaded yet
        }

        public void CancelUpdateOnExit()
        {
            // Do nothing
        }
    }
}
