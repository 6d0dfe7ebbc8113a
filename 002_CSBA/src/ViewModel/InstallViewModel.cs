/*
 * Panel view model for the install page: its install command checks free space on the target drive
 * before asking the bootstrapper to install. The other commands show the license window or switch
 * to the options panel.
 */
using System;
using System.Windows.Input;
using CSBA.DataTypes;
using CSBA.Interfaces;
using CSBA.Properties;
using WPFCommonViewModel.Command;
using System.IO;
using CSBA.Windows;

namespace CSBA.ViewModel
{
    public class InstallViewModel : PanelViewModelBase
    {   
        public InstallViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
        }

        /// <summary>
        /// 524288000 is 500 × 1024 × 1024 bytes. The field is passed by ref below, so the reserve
        /// is added to whatever value GetInstallationSize leaves in it.
        /// </summary>
        private Int64 lRequiredFreeSpace = 524288000; //the required free space is 500M.

        private void Install()
        {
            string strInstallDir = _bootstrapper.GetInstallDir();

            // Only the first character of the install path is used as the drive name, for example
            // "D" for a path on drive D. An empty path falls back to the NeverTranslate result for
            // "C".
            string strDriveName = strInstallDir.Length > 0
                ? strInstallDir.Substring(0, 1)
                : NeverTranslateNS.NeverTranslateClass.NeverTranslate("C");

            // If the drive lookup or the size query throws, the empty catch skips the check and
            // the installation goes ahead.
            try
            {
                DriveInfo drvInfo = new DriveInfo(strDriveName);
                _bootstrapper.GetInstallationSize(ref lRequiredFreeSpace);
                // 786432000 is 750 × 1024 × 1024 bytes.
                lRequiredFreeSpace += 786432000;//need reserve 750M
                if (drvInfo.AvailableFreeSpace < lRequiredFreeSpace)
                {
                    // Integer division truncates to whole MiB: 1,310,720,000 bytes gives 1250.
                    Int64 lRequiredMB = lRequiredFreeSpace / 1024 / 1024;
                    Int64 lRemainMB = drvInfo.AvailableFreeSpace / 1024 / 1024;
                    ErrorMsgWindow errorWindow = new ErrorMsgWindow(string.Format(Resources.InstallDialog_NotEnoughDiskSpace,
                        lRequiredMB.ToString(), lRemainMB.ToString()));
                    errorWindow.ShowDialog();
                    return;
                }
            }
            catch { }

            _bootstrapper.Install();
        }

        public ICommand InstallCommand => _installCommand ?? (_installCommand = new RelayCommand(Install, () => true));

        private void OpenLicense()
        {

            EulaWindow license = new EulaWindow();
            license.ShowDialog();
        }

        public ICommand OpenLicenseCommand => _openLicenseCommand ?? (_openLicenseCommand = new RelayCommand(OpenLicense, () => true));

        private void NavigateOptions()
        {
            _installStateSwitcher.SetInstallState(InstallState.Options);
        }

        public ICommand NavigateOptionsCommand => _navigateOptionsCommand ?? (_navigateOptionsCommand = new RelayCommand(NavigateOptions, () => true));
        
        private ICommand _installCommand;
        private ICommand _openLicenseCommand;
        private ICommand _navigateOptionsCommand;
    }
}
