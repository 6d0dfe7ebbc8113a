/*
 * Updater state for when no update is pending. Its only action is to answer an update check by
 * asking the controller to move to the checking state, and it ignores queue and cancel requests.
 */
using System;
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater.States
{
    public class IdleUpdaterState : ISyncUpdaterState
    {
        private readonly IUpdaterStateController _updaterStateController;

        public IdleUpdaterState(IUpdaterStateController updaterStateController)
        {
            // A controller is required, so a null one throws here rather than at the first update
            // check.
            _updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
        }

        public void Activate()
        {
            // Do nothing
        }

        public void Deactivate()
        {
            // Do nothing
        }

        public async Task CheckForUpdatesAsync()
        {
            await _updaterStateController.SwitchToCheckingStateAsync();
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
            // Do nothing
        }

        public void CancelUpdateOnExit()
        {
            // Do nothing
        }
    }
}
