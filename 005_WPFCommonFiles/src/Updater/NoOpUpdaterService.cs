/*
 * Stands in for the update service by doing nothing: checks complete at once and
 * UpdaterStateChanged is never raised.
 */
using TorroTro;

namespace WPFCommonFiles.Updater
{
    public class NoOpUpdaterService : ICamtasiaUpdateService
    {
        public event EventHandler<UpdaterStateChangedEventArgs> UpdaterStateChanged;

        public void Initialize()
        {
        }

        public Task CheckForUpdatesAsync()
        {
            return Task.CompletedTask;
        }

        public void QueueUpdateOnExit(DownloadResult downloadResult)
        {
        }

        public void CancelUpdateOnExit()
        {
        }
    }
}
