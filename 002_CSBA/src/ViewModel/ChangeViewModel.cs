/*
 * Panel view model for an existing installation that offers repair, modify and remove. Each
 * command first records a state name on the bootstrapper, then either starts the repair directly
 * or switches the panel through the install-state switcher.
 */
using System.Windows.Input;
using CSBA.DataTypes;
using CSBA.Interfaces;
using CSBA.Properties;
using WPFCommonViewModel.Command;
using CSBA.Localization;

namespace CSBA.ViewModel
{
    public class ChangeViewModel : PanelViewModelBase
    {
        public ChangeViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            // The text is built from a resource looked up at read time, so a culture change only
            // needs a property-changed notice to refresh it.
            CultureObserver.CultureChanged += (_, __) => OnPropertyChanged(nameof(UninstallDialogRemoveText));
        }

        public string UninstallDialogRemoveText
            => string.Format(Resources.ResourceManager.GetString("UninstallDialog_RemoveText"),
                "Camtasia 2019");

        private void Repair()
        {
            _bootstrapper.SetBootstrapperInternalState("Repair");
            _bootstrapper.Repair();
        }

        public ICommand RepairCommand => _repairCommand ?? (_repairCommand = new RelayCommand(Repair, () => true));

        private void NavigateModify()
        {
            _bootstrapper.SetBootstrapperInternalState("Modify");
            _installStateSwitcher.SetInstallState(InstallState.Modify);
        }

        public ICommand NavigateModifyCommand => _navigateModifyCommand ?? (_navigateModifyCommand = new RelayCommand(NavigateModify, () => true));

        private void NavigateRemove()
        {
            // The state is recorded before the running check, so it stays "Uninstall" even when
            // removal is blocked.
            _bootstrapper.SetBootstrapperInternalState("Uninstall");

            // When CheckCamtasiaRunning returns true, the panel is left unchanged.
            if (_bootstrapper.CheckCamtasiaRunning())
            {
               return;
            }
            _installStateSwitcher.SetInstallState(InstallState.Uninstall);
        }

        public ICommand NavigateRemoveCommand => _navigateRemoveCommand ?? (_navigateRemoveCommand = new RelayCommand(NavigateRemove, () => true));

        private ICommand _repairCommand;
        private ICommand _navigateModifyCommand;
        private ICommand _navigateRemoveCommand;
    }
}
