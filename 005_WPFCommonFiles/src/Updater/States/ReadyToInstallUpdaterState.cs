/*
 * Updater state holding an update that is ready to install, with its version and download result,
 * both required at construction. A new update check moves to the checking state through the
 * controller. Queuing an install on exit moves to the installing state with the stored version.
 */
using System;
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater.States
{
    public class ReadyToInstallUpdaterState : ISyncUpdaterState
    {
        private readonly IUpdaterStateController _updaterStateController;
        public Version UpdateVersion { get; }
        public DownloadResult DownloadResult { get; }

        public ReadyToInstallUpdaterState(IUpdaterStateController updaterStateController, Version updateVersion, DownloadResult downloadResult)
        {
            _updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
            // A null version or download result throws, so both properties are always set once the
            // state exists.
            UpdateVersion = updateVersion ?? throw new ArgumentNullException(nameof(updateVersion));
            DownloadResult = downloadResult ?? throw new ArgumentNullException(nameof(downloadResult));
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
            _updaterStateController.SwitchToInstallingUpdateState(UpdateVersion, downloadResult);
        }

        public void CancelUpdateOnExit()
        {
            // Do nothing
        }
    }
}
