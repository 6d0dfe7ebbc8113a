/*
 * Backs the uninstall screen. Initialize turns the bootstrapper's keep-user-data flag into a Keep
 * or Delete choice. Remove writes that choice back and starts uninstalling unless the
 * bootstrapper's running check succeeds, and NavigateBack returns to the Change state.
 */
using System.Windows.Input;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Properties;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{   
    public class UninstallViewModel : PanelViewModelBase
    {
        #region private vars
        private UserDataState _keepUserData;
        #endregion
        #region c'tor
        public UninstallViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {

        }
        #endregion
        #region public methods
        public override void Initialize()
        {
            // True maps to Keep and false maps to Delete; Remove applies the reverse mapping when
            // writing the value back.
            KeepUserData = _bootstrapper.GetKeepUserData() ? UserDataState.Keep : UserDataState.Delete;
        }
        #endregion
        #region public properties
        public UserDataState KeepUserData
        {
            get { return _keepUserData; }
            set { SetProperty(ref _keepUserData, value, nameof(KeepUserData)); }
        }

        public string KeepDataStoreExplanationText => string.Format(Resources.UninstallDialog_KeepDataStore_ExplanationTextBlock, "Camtasia");
        #endregion
        #region commands
        private void Remove()
        {
            // The choice is saved before the running check, so it is stored even when the
            // uninstall does not start.
            _bootstrapper.SetKeepUserData(KeepUserData == UserDataState.Keep ? true : false);

            // When the bootstrapper's running check returns true, the method stops here and
            // Uninstall is not called. The command can always execute, so Remove can be pressed
            // again later.
            if (_bootstrapper.CheckCamtasiaRunning()) return;

            _bootstrapper.Uninstall();
        }

        private ICommand _removeCommand;
        public ICommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(Remove, () => true));

        private void NavigateBack()
        {
            _installStateSwitcher.SetInstallState(InstallState.Change);
        }

        private ICommand _navigateBackCommand;

        public ICommand NavigateBackCommand => _navigateBackCommand ??
                                    (_navigateBackCommand = new RelayCommand(NavigateBack, () => true));
        #endregion
    }
}
