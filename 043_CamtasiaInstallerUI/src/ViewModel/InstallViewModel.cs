/*
 * Backs the first install panel. CanInstall is true only after both the license and the privacy
 * agreements are ticked, and each setter re-raises CanInstall when its value changes. Install
 * checks free space on the target drive before handing off to the bootstrapper. The other commands
 * open the license window, open the privacy page through the shell, or switch to the options
 * panel.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Properties;
using CamtasiaInstallerUI.Windows;
using CamtasiaRedirects;
using WPFCommonViewModel.Command;
using static CamtasiaInstallerUI.DataTypes.InstallState;

namespace CamtasiaInstallerUI.ViewModel
{
    public class InstallViewModel : PanelViewModelBase
    {
        private bool _agreedToLicense;
        public bool AgreedToLicense
        {
            get => this._agreedToLicense;
            set
            {
                if (SetProperty(ref this._agreedToLicense, value))
                {
                    this.OnPropertyChanged(nameof(this.CanInstall));
                }
            }
        }

        private bool _agreedToPrivacy;
        public bool AgreedToPrivacy
        {
            get => this._agreedToPrivacy;
            set
            {
                if (SetProperty(ref this._agreedToPrivacy, value))
                {
                    this.OnPropertyChanged(nameof(this.CanInstall));
                }
            }
        }

        /// <summary>
        /// Exposed for binding; the install command's own can-execute always returns true and does
        /// not consult this value.
        /// </summary>
        public bool CanInstall => this.AgreedToLicense && this.AgreedToPrivacy;

        public InstallViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher)
            : base(bootstrapper, installStateSwitcher)
        {
        }

        private ICommand _installCommand;

        private void Install()
        {
            // check if the user has enough disk space
            string installDir = this._bootstrapper.GetInstallDir();
            // Only the first character is used as the drive letter, so "D:\Apps" gives "D"; an
            // empty directory falls back to "C".
            string drive = installDir.Length > 0 ? installDir.Substring(0, 1) : "C";  
            // Any exception from the drive query or the size lookup is swallowed, and installation
            // then continues without the space check.
            try
            {
                DriveInfo driveInfo = new DriveInfo(drive);
                // A default of 500 MB, passed by ref so the bootstrapper can overwrite it with its
                // own figure.
                long requiredSpaceInBytes = 500 * 1024 * 1024L; // in B;
                this._bootstrapper.GetInstallationSize(ref requiredSpaceInBytes);
                // Add 750MB on top for Camtasia to temporarily use for video files
                requiredSpaceInBytes = requiredSpaceInBytes + (750 * 1024 * 1024L);
                // For example, an installation size of 1,000 MB plus the 750 MB margin requires
                // 1,750 MB. With 1,200 MB free, the dialog reports 1750 and 1200, and the install
                // does not start.
                if (driveInfo.AvailableFreeSpace < requiredSpaceInBytes)
                {
                    // Integer division truncates both figures to whole megabytes.
                    long requiredSpaceInMB = requiredSpaceInBytes / 1024 / 1024;
                    long availableSpaceInMB = driveInfo.AvailableFreeSpace / 1024 / 1024;
                    var msg = string.Format(Properties.Resources.InstallDialog_NotEnoughDiskSpace,requiredSpaceInMB.ToString(),availableSpaceInMB.ToString());
                    var msgBox = new ErrorMsgWindow(msg);
                    msgBox.ShowDialog();
                    return;
                }
                
            }
            catch {}

            // Reached when the space is sufficient or when the check threw.
            _bootstrapper.Install();
        }

        public ICommand InstallCommand => this._installCommand ?? (this._installCommand = new RelayCommand(() => this.Install(), () => true));


        private ICommand _openLicenseCommand;
        
        private void OpenLicense()
        {
            // Shown modally, and its result is ignored.
            var window = new EulaWindow();
            window.ShowDialog();
        }

        public ICommand OpenLicenseCommand => this._openLicenseCommand ?? (this._openLicenseCommand = new RelayCommand(() => this.OpenLicense(), () => true));


        private ICommand _openPrivacyCommand;
        private void OpenPrivacyPolicy()
        {
            // The TSC_LANG value is passed to the redirect helper so that the privacy page opens
            // in the installer's language.
            string lang = this._bootstrapper.GetString("TSC_LANG");
            Process.Start(new ProcessStartInfo(RedirectHelper.FormRedirectUri("tsprivacy", lang)) { UseShellExecute = true });
        }

        public ICommand OpenPrivacyCommand => this._openPrivacyCommand ?? (this._openPrivacyCommand = new RelayCommand(() => this.OpenPrivacyPolicy(), () => true));


        private ICommand _navigateOptionsCommand;

        private void NavigateOptions()
        {
            this._installStateSwitcher.SetInstallState(Options);
        }

        public ICommand NavigateOptionsCommand => this._navigateOptionsCommand ?? (this._navigateOptionsCommand = new RelayCommand(() => this.NavigateOptions(), () => true));
    }
}
