/*
 * Backs the banner shown when a downloaded update is ready to install.
 */
using Prism.Commands;
using Prism.Events;
using WPFCommonFiles.Updater.States;
using WPFCommonFiles.Versioning;
using TorroTro;

namespace WPFCommonFiles.Updater
{
    public class UpdateReadyStateViewModel : UpdaterStateViewModelBase
    {
        private readonly ICamtasiaUpdateService _updateService;
        private readonly DownloadResult _downloadResult;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICamtasiaVersionProvider _versionProvider;

        public Version UpdateVersion { get; }        
        public DelegateCommand InstallNowCommand { get; }

        public UpdateReadyStateViewModel(Version updateVersion, ICamtasiaUpdateService updateService, DownloadResult downloadResult, IEventAggregator eventAggregator, ICamtasiaVersionProvider versionProvider)
        {
            UpdateVersion = updateVersion ?? throw new ArgumentNullException(nameof(updateVersion));
            _downloadResult = downloadResult ?? throw new ArgumentNullException(nameof(downloadResult));
            _updateService = updateService ?? throw new ArgumentNullException(nameof(updateService));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
            InstallNowCommand = new DelegateCommand(OnInstallNow);
        }

        public bool IsMajorUpdate
        {
            // Only the major parts are compared. For example, an update 3.0 against a running 2.5
            // gives true, while 2.9 against 2.5 gives false.
            get { return UpdateVersion.Major > _versionProvider.GetFullVersion().Major; }
        }

        private void OnInstallNow()
        {
            // The update is queued through the service, which passes it to the current state. Only
            // after that is the main window asked to close, so the queue happens before closing is
            // requested.
            _updateService.QueueUpdateOnExit(_downloadResult);
            _eventAggregator.GetEvent<WPFCommonFiles.Events.CloseMainWindowEvent>().Publish();
        }
    }
}
