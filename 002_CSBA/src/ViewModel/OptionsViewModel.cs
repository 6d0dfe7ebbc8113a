/*
 * Backs the install options screen. Initialize copies the install folder, launch-after-install and
 * desktop-shortcut settings from the bootstrapper into bindable properties, and the user edits
 * them there. NavigateInstall writes them back before switching to the Install state, and
 * FeaturesVM carries the add-in choice the same way. Until NavigateInstall runs, edits are held
 * only in this view model.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class OptionsViewModel : PanelViewModelBase
    {
        #region private vars
        private bool _startCamtasia;
        /// <summary>
        /// Starts as true and stays that way until Initialize overwrites it with the bootstrapper's
        /// value.
        /// </summary>
        private bool _createDesktopShortcut = true;
        private string _installLocation;
        private FeaturesViewModel _featuresVM;
        #endregion
        #region c'tor
        public OptionsViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            FeaturesVM = new FeaturesViewModel(bootstrapper);
        }
        #endregion
        #region public methods
        /// <summary>
        /// FeaturesVM is initialized first and the three settings are read after it. Before this
        /// runs, the properties keep their field defaults: a null folder, false for starting the
        /// program and true for the shortcut.
        /// </summary>
        public override void Initialize()
        {
            FeaturesVM.Initialize();

            InstallLocation = _bootstrapper.GetInstallDir();          
            StartCamtasia = _bootstrapper.GetStartCamtasia();
            CreateDesktopShortcut = _bootstrapper.GetCreateDesktopShortcut();
        }
        #endregion
        #region public properties
        public bool StartCamtasia
        {
            get { return _startCamtasia; }
            set { SetProperty(ref _startCamtasia, value, nameof(StartCamtasia)); }
        }

        public bool CreateDesktopShortcut
        {
            get { return _createDesktopShortcut; }
            set { SetProperty(ref _createDesktopShortcut, value, nameof(CreateDesktopShortcut)); }
        }

        public string InstallLocation
        {
            get { return _installLocation; }
            set { SetProperty(ref _installLocation, value, nameof(InstallLocation)); }
        }

        public FeaturesViewModel FeaturesVM
        {
            get { return _featuresVM; }
            set { SetProperty(ref _featuresVM, value, nameof(FeaturesVM)); }
        }
        #endregion
        #region commands
        private void BrowseInstallLocation()
        {
            // The browse dialog starts from the bootstrapper's DesiredProgramFilesPath, not from
            // the current InstallLocation.
            FolderBrowserDialog oFolderBrowserDialog = new FolderBrowserDialog();
            
            oFolderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            oFolderBrowserDialog.SelectedPath = _bootstrapper.DesiredProgramFilesPath();
                  
            // Any result other than OK, such as Cancel, leaves InstallLocation unchanged.
            if (DialogResult.OK == oFolderBrowserDialog.ShowDialog())
            {
                InstallLocation = oFolderBrowserDialog.SelectedPath;
            }
        }

        private ICommand _browseInstallLocationCommand;
        public ICommand BrowseInstallLocationCommand => _browseInstallLocationCommand ?? (_browseInstallLocationCommand = new RelayCommand(BrowseInstallLocation, () => true));

        private void NavigateInstall()
        {
            if (FeaturesVM.IsPowerPointInstalled)
            {
                _bootstrapper.SetPowerPointFeatureEnabled(FeaturesVM.ShouldInstallPPTAddin);
            }

            // All choices are written to the bootstrapper before the state switch, so the Install
            // screen finds it already configured.
            _bootstrapper.SetStartCamtasia(StartCamtasia);
            _bootstrapper.SetCreateDesktopShortcut(CreateDesktopShortcut);
            _bootstrapper.SetInstallDir(InstallLocation);
            _installStateSwitcher.SetInstallState(InstallState.Install);
        }

        private ICommand _navigateInstallCommand;

        public ICommand NavigateInstallCommand => _navigateInstallCommand ??
                                    (_navigateInstallCommand = new RelayCommand(NavigateInstall, () => true));
        #endregion        
    }
}
