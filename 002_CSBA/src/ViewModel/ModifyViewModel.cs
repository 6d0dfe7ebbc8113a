/*
 * Backs the modify screen. It wraps a FeaturesViewModel for feature choices, and its Modify
 * command passes the add-in choice to the bootstrapper before starting the modify operation.
 * NavigateBack returns to the Change state.
 */
using System.Windows.Input;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class ModifyViewModel : PanelViewModelBase
    {
        private FeaturesViewModel _featuresVM;

        public ModifyViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            FeaturesVM = new FeaturesViewModel(bootstrapper);
        }

        public override void Initialize()
        {
            FeaturesVM.Initialize();
        }

        public FeaturesViewModel FeaturesVM
        {
            get { return _featuresVM; }
            set { SetProperty(ref _featuresVM, value, nameof(FeaturesVM)); }
        }

        private void Modify()
        {
            // The add-in flag is sent only when FeaturesVM reports that the host program is
            // installed; otherwise the bootstrapper's existing setting is left as it is.
            if (FeaturesVM.IsPowerPointInstalled)
            {
                _bootstrapper.SetPowerPointFeatureEnabled(FeaturesVM.ShouldInstallPPTAddin);
            }

            _bootstrapper.Modify();
        }

        private ICommand _modifyCommand;
        /// <summary>
        /// The command is created lazily on first access and then cached, and it can always
        /// execute.
        /// </summary>
        public ICommand ModifyCommand => _modifyCommand ?? (_modifyCommand = new RelayCommand(Modify, () => true));

        private void NavigateBack()
        {
            _installStateSwitcher.SetInstallState(InstallState.Change);
        }

        private ICommand _navigateBackCommand;

        public ICommand NavigateBackCommand => _navigateBackCommand ??
                                    (_navigateBackCommand = new RelayCommand(NavigateBack, () => true));
    }
}
