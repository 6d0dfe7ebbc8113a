/*
 * Backs the maintenance panel that offers repair, modify and remove. Each command first records an
 * internal state string on the bootstrapper. Repair then starts directly, while modify and remove
 * switch the installer to another panel. Removal stops before switching when the bootstrapper
 * reports the product as running. A culture change re-raises notification for the remove text so
 * that it is read again.
 */
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using WPFCommonViewModel.Command;
using static CamtasiaInstallerUI.DataTypes.InstallState;

namespace CamtasiaInstallerUI.ViewModel
{
    public class ChangeViewModel : PanelViewModelBase
    {
        public ChangeViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            CultureObserver.CultureChanged += (_, __) => this.OnPropertyChanged(nameof(this.UninstallDialogRemoveText));
        }

        /// <summary>
        /// Looked up through the resource manager on every read, so it follows the current UI
        /// culture.
        /// </summary>
        public string UninstallDialogRemoveText => string.Format(Resources.ResourceManager.GetString("UninstallDialog_RemoveText"), "Camtasia Editor");
        
        private ICommand _repairCommand;

        private void Repair()
        {
            this._bootstrapper.SetBootstrapperInternalState("Repair");
            this._bootstrapper.Repair();
        }

        /// <summary>
        /// Created on first read and reused afterwards; its can-execute delegate always returns
        /// true, so the button is never disabled.
        /// </summary>
        public ICommand RepairCommand => this._repairCommand ?? (this._repairCommand = new RelayCommand(() => this.Repair(), () => true));


        private ICommand _navigateModifyCommand;

        private void NavigateModify()
        {
            this._bootstrapper.SetBootstrapperInternalState("Modify");
            this._installStateSwitcher.SetInstallState(Modify);
        }

        public ICommand NavigateModifyCommand => this._navigateModifyCommand ?? (this._navigateModifyCommand = new RelayCommand(() => this.NavigateModify(), () => true));


        private ICommand _navigateRemoveCommand;
        private void NavigateRemove()
        {
            this._bootstrapper.SetBootstrapperInternalState("Uninstall");
            // The state string is already "Uninstall" at this point, and it stays that way even
            // when this check returns true and the panel does not change.
            if (this._bootstrapper.CheckCamtasiaRunning())
            {
                return;
            }

            this._installStateSwitcher.SetInstallState(Uninstall);
        }

        public ICommand NavigateRemoveCommand => this._navigateRemoveCommand ?? (this._navigateRemoveCommand = new RelayCommand(() => this.NavigateRemove(), () => true));

    }
}
