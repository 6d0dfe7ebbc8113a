/*
 * Updater state that holds the advertised next version and does little else. Activate, Deactivate
 * and both update-on-exit methods are empty. CheckForUpdatesAsync hands control to the
 * controller's checking state. Both constructor arguments must be non-null.
 */
using System;
using System.Threading.Tasks;
using TorroTro;
namespace WPFCommonFiles.Updater.States
{
	public class AdvertiseUpgradeUpdaterState : ISyncUpdaterState
	{
		private readonly IUpdaterStateController _updaterStateController;
		public AdvertiseUpgradeUpdaterState(IUpdaterStateController updaterStateController, Version nextVersion)
		{
			_updaterStateController = updaterStateController ?? throw new ArgumentNullException(nameof(updaterStateController));
			NextVersion = nextVersion ?? throw new ArgumentNullException(nameof(nextVersion));
		}

		public Version NextVersion { get; }

		public void Activate()
		{

		}

		public void Deactivate()
		{

		}

		public async Task CheckForUpdatesAsync()
		{
			await _updaterStateController.SwitchToCheckingStateAsync();
		}

		public void QueueUpdateOnExit(DownloadResult downloadResult) { }

		public void CancelUpdateOnExit() { }
	}
}
