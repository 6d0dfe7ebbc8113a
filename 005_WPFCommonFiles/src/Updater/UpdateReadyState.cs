using System;
using Prism.Commands;
using Prism.Events;
using TorroTro;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.Updater
{
	/// <summary>Update has been downloaded and is ready to install.</summary>
	/// <seealso cref="UpdaterStateViewModelBase" />
	public class UpdateReadyState : UpdaterStateViewModelBase
	{
		private readonly ICamtasiaUpdateService _updateService;

		private readonly DownloadResult _downloadResult;

		private readonly IEventAggregator _eventAggregator;

		/// <summary>Gets the version of the update being installed.</summary>
		/// <value>The next version.</value>
		public Version NextVersion { get; }

		/// <summary>Gets the install now command.</summary>
		/// <value>The install now command.</value>
		public DelegateCommand InstallNowCommand { get; }

		/// <summary>Initializes a new instance of the <see cref="UpdateReadyState" /> class.</summary>
		/// <param name="nextVersion">The version of the update being installed.</param>
		/// <param name="updateService">The update service.</param>
		/// <param name="downloadResult">The download result.</param>
		/// <param name="eventAggregator">The event aggregator.</param>
		/// <exception cref="ArgumentNullException">
		/// nextVersion (for nextVersion parameter)
		/// or
		/// downloadResult (for downloadResult parameter)
		/// </exception>
		public UpdateReadyState(
			Version nextVersion,
			ICamtasiaUpdateService updateService,
			DownloadResult downloadResult,
			IEventAggregator eventAggregator)
		{
			NextVersion = nextVersion ?? throw new ArgumentNullException(nameof(nextVersion));
			_downloadResult = downloadResult ?? throw new ArgumentNullException(nameof(downloadResult));
			// Unlike the other arguments, the XML docs do not list these two null checks, but they
			// throw the same way.
			_updateService = updateService ?? throw new ArgumentNullException(nameof(updateService));
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

			// No CanExecute predicate, so the command is always enabled while this state is shown.
			InstallNowCommand = new DelegateCommand(OnInstallNow);
		}

		/// <summary>
		/// The update must be queued before the close event is published, because the install runs
		/// on exit and closing first could end the app before it is queued.
		/// </summary>
		private void OnInstallNow()
		{
			_updateService.QueueUpdateOnExit(_downloadResult);
			_eventAggregator.GetEvent<CloseMainWindowEvent>().Publish();
		}
	}
}
