/*
 * Updater state that ignores every request: activation, update checks, and queuing or cancelling
 * an install on exit all do nothing, and CheckForUpdatesAsync returns an already completed task.
 */
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater.States
{
    public class DisabledUpdaterState : ISyncUpdaterState
    {
        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public Task CheckForUpdatesAsync()
        {
            // Do nothing
            return Task.CompletedTask;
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
