/*
 * Maps each updater state change to the view model the updater banner should show, or to null to
 * hide it. It learns of a state only through UpdaterStateChanged after its own construction, so
 * any state set earlier is not reflected until the next change.
 */
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Updater.States;
using WPFCommonFiles.Versioning;

namespace WPFCommonFiles.Updater
{
    public class UpdaterBannerViewModel : BindableBase, IUpdaterBannerViewModel
    {
        private readonly ICamtasiaUpdateService _updateService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUpdaterConfig _updaterConfig;
        private readonly ICamtasiaVersionProvider _versionProvider;

        public UpdaterBannerViewModel(
            ICamtasiaUpdateService updateService,
            IUpdaterConfig updaterConfig,
            IEventAggregator eventAggregator,
            ICamtasiaVersionProvider versionProvider)
        {
            _updateService = updateService ?? throw new ArgumentNullException(nameof(updateService));
            _updaterConfig = updaterConfig ?? throw new ArgumentNullException(nameof(updaterConfig));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
            // A state that was already current when this view model was created produces no view
            // model here.
            _updateService.UpdaterStateChanged += OnUpdaterStateChanged;
        }

        private UpdaterStateViewModelBase _updaterStateVM;
        public UpdaterStateViewModelBase UpdaterStateVM
        {
            get { return _updaterStateVM; }
            set { SetProperty(ref _updaterStateVM, value); }
        }

        private void OnUpdaterStateChanged(object sender, UpdaterStateChangedEventArgs e)
        {
            // Cases are tested in order, and the first type match wins.
            switch (e.UpdaterState)
            {
                case CheckingUpdaterState _:
                    // Checking and downloading are shown only when ShowExtraUpdateStates is set.
                    // Otherwise the banner is cleared to null.
                    UpdaterStateVM =
                        _updaterConfig.ShowExtraUpdateStates ?
                        new CheckingForUpdateStateViewModel() :
                        null;
                    break;
                case DownloadingUpdaterState downloadingUpdaterState:
                    UpdaterStateVM =
                        _updaterConfig.ShowExtraUpdateStates ?
                        new DownloadingUpdateStateViewModel(downloadingUpdaterState) :
                        null;
                    break;
                case ReadyToInstallUpdaterState readyToInstallUpdaterState:
                    // A ready update is always shown, whatever ShowExtraUpdateStates is set to.
                    UpdaterStateVM = new UpdateReadyStateViewModel(readyToInstallUpdaterState.UpdateVersion, _updateService, readyToInstallUpdaterState.DownloadResult, _eventAggregator, _versionProvider);
                    break;
                default:
                    // Every other state, such as idle, disabled or installing, hides the banner.
                    UpdaterStateVM = null;
                    break;
            }
        }
    }
}
