/*
 * Drives the modal welcome dialog. ShowWelcomeWindow loads recent projects, builds the action
 * list, starts a tutorial connectivity check and blocks in ShowDialog until the dialog closes.
 * WelcomeWindowViewService holds the open dialog and is cleared when ShowDialog returns, so the
 * command handlers, which all call through it, work only while the dialog is showing. The
 * new-project, new-recording and open-project actions hand their work to DoActionAndClose. The
 * show-on-startup choice is read from and written back to native config through IEditorInterop,
 * and the tutorials URL depends on whether license registration is valid.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCamtasia.Extensibility.Contexts;
using WPFCamtasia.Helpers;
using WPFCamtasia.Interfaces;
using WPFCamtasia.UI;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using NeverTranslateNS;
using System.Threading.Tasks;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registry;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCamtasia.ViewModel
{
    public class EditorWelcomeWindowViewModel : ViewModelBase, IWelcomeWindowViewModel
    {
        private readonly ILicenseState _licenseState;
        private readonly IUrlLauncherGate _urlLauncher;
        private readonly IConnectionStrategy _connectionStrategy;
        private readonly IRecorderLauncher _recorderLauncher;
        private readonly IProjectManipulator _projectManipulator;
        private readonly IEditorInterop _editorInteropManager;
        private bool _showWelcomeWindowOnLaunch;
        private ObservableCollection<string> _fullPathRecentProjects;
        private ObservableCollection<WelcomeWindowActionViewModel> _WelcomeWindowActions;
        private bool _AreTutorialsAvailable = true;

        public event EventHandler TutorialsChanged;

        /// <summary>
        /// Throws for any null dependency. The last step loads the saved startup setting through
        /// the property setter: the field starts false, so a saved true is written back to config
        /// unchanged and a saved false returns early.
        /// </summary>
        public EditorWelcomeWindowViewModel(
            IEditorInterop editorInteropManager,
            ILicenseState licenseState,
            IUrlLauncherGate urlLauncher,
            IConnectionStrategy connectionStrategy,
            IRecorderLauncher recorderLauncher,
            IProjectManipulator projectManipulator)
        {
            if (editorInteropManager == null)
            {
                throw new ArgumentNullException( "editorInteropManager" );
            }
            if (licenseState == null)
            {
                throw new ArgumentNullException( "licenseState" );
            }
            if (urlLauncher == null)
            {
                throw new ArgumentNullException( "urlLauncher" );
            }
            if (connectionStrategy == null)
            {
                throw new ArgumentNullException( "connectionStrategy" );
            }
            if (recorderLauncher == null)
            {
                throw new ArgumentNullException( "recorderLauncher" );
            }
            if (projectManipulator == null)
            {
                throw new ArgumentNullException( "projectManipulator" );
            }

            _editorInteropManager = editorInteropManager;
            _licenseState = licenseState;
            _urlLauncher = urlLauncher;
            _connectionStrategy = connectionStrategy;
            _recorderLauncher = recorderLauncher;
            _projectManipulator = projectManipulator;
            ShowWelcomeWindowOnLaunch = _editorInteropManager.GetNativeConfigBoolValue(NativeConfigType.ShowWelcomeScreenOnStartup);
        }

        public void OpenProject(string path)
        {
            _projectManipulator.OpenProject(path);
        }

        /// <summary>
        /// True only from the dialog's creation in ShowWelcomeWindow until ShowDialog returns.
        /// </summary>
        public bool IsWelcomeWindowShowing()
        {
            return WelcomeWindowViewService != null;
        }

        public void ShowWelcomeWindow()
        {
            // Recent projects are fetched again on each show.
            FullPathRecentProjects = _projectManipulator.GetRecentProjects();

            WelcomeWindowViewService = new WelcomeWindow{ViewModel = this, Owner = System.Windows.Application.Current.MainWindow, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner}; 
            var welcomeContext = CamtasiaContextList.Instance.GetContext<IWelcomeWindowAppContext>();
            welcomeContext.SetWelcomeWindowViewService(WelcomeWindowViewService);
            welcomeContext.SetCloseAction(null);
            SetupWelcomeWindowUIControls();
            UpdateTutorialsPageAvailable();
            // Blocks until the dialog closes; clearing the service afterwards makes
            // IsWelcomeWindowShowing return false.
            WelcomeWindowViewService.ShowDialog();
            WelcomeWindowViewService = null;
        }

        /// <summary>
        /// Adds three fixed actions (new project, new recording, open project), then calls
        /// AddFeatureSwitchedActionModules and publishes the builder's ActionViewModels, replacing
        /// any earlier list.
        /// </summary>
        public void SetupWelcomeWindowUIControls()
        {
            var welcomeWindowActionsBuilder = new WelcomeWindowActionsBuilder();
            welcomeWindowActionsBuilder.AddAction(WelcomeWindowNewProjectCommand, Resources.IDS_WelcomeWindow_NewProject, NeverTranslateClass.NeverTranslate("NewProjectGlyph"), NeverTranslateClass.NeverTranslate("t-WelcomeWindow_NewProjectButton"), true, -1);
            welcomeWindowActionsBuilder.AddAction(WelcomeWindowNewRecordingCommand, Resources.IDS_WelcomeWindow_NewRecording, NeverTranslateClass.NeverTranslate("NewRecordingGlyph"), "", false, -1);
            welcomeWindowActionsBuilder.AddAction(WelcomeWindowOpenProjectCommand, Resources.IDS_WelcomeWindow_OpenProject, NeverTranslateClass.NeverTranslate("OpenProjectGlyph"), "", false, -1);
            welcomeWindowActionsBuilder.AddFeatureSwitchedActionModules();

            WelcomeWindowActions = welcomeWindowActionsBuilder.ActionViewModels;
        }

        /// <summary>
        /// Each real change is saved to native config right away.
        /// </summary>
        public bool ShowWelcomeWindowOnLaunch
        {
            get => _showWelcomeWindowOnLaunch;
            set
            {
                if (_showWelcomeWindowOnLaunch == value)
                {
                    return;
                }

                _showWelcomeWindowOnLaunch = value;
                _editorInteropManager.SetNativeConfigBoolValue(NativeConfigType.ShowWelcomeScreenOnStartup, value);
                OnPropertyChanged("ShowWelcomeWindowOnLaunch");
            }
        }

        public ObservableCollection<string> FullPathRecentProjects
        {
            get => _fullPathRecentProjects;
            set =>  SetProperty(ref _fullPathRecentProjects, value, "FullPathRecentProjects");
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same.
        /// </summary>
        public bool AreTutorialsAvailable
        {
            get { return _AreTutorialsAvailable;}
            set
            {
                _AreTutorialsAvailable = value;
                OnPropertyChanged("AreTutorialsAvailable");
            }
        }

        public ObservableCollection<WelcomeWindowActionViewModel> WelcomeWindowActions
        {
            get { return _WelcomeWindowActions; }
            set
            {
                SetProperty(ref _WelcomeWindowActions, value, "WelcomeWindowActions");
            }
        }

        public IWelcomeWindowViewService WelcomeWindowViewService { get; set; }

        public string WelcomeWindowTutorialsUrl
        {
            get { return GetTutorialsCarouselRedirect(); }
        }

        /// <summary>
        /// Builds a new single-page collection on every read; new Uri throws UriFormatException if
        /// the redirect is not a valid absolute URI.
        /// </summary>
        public ObservableCollection<Uri> TutorialsPages
        {
            get
            {
                return new ObservableCollection<Uri>{
                    new Uri(GetTutorialsCarouselRedirect())
                };
            }
        }

        /// <summary>
        /// Picks the registered or unregistered tutorials carousel redirect according to license
        /// registration state.
        /// </summary>
        private string GetTutorialsCarouselRedirect()
        {
            return _licenseState.IsRegistrationValid() ? _urlLauncher.GetRedirectUrl(UrlLauncherTarget.RegisteredTutorialsCarousel) : _urlLauncher.GetRedirectUrl(UrlLauncherTarget.UnregisteredTutorialsCarousel);
        }

        private void WelcomeWindowNewProject()
        {
            WelcomeWindowViewService.DoActionAndClose(() => _projectManipulator.NewProject());
        }

        private ICommand _WelcomeWindowNewProjectCommand;
        public ICommand WelcomeWindowNewProjectCommand => _WelcomeWindowNewProjectCommand ?? (_WelcomeWindowNewProjectCommand =
            new RelayCommand(WelcomeWindowNewProject,  () => true));

        /// <summary>
        /// The main window, if there is one, is minimized before the recorder starts.
        /// </summary>
        private void WelcomeWindowNewRecording()
        {
            if(System.Windows.Application.Current.MainWindow != null)
            {
                System.Windows.Application.Current.MainWindow.WindowState = System.Windows.WindowState.Minimized;
            }
            WelcomeWindowViewService.DoActionAndClose(() => _recorderLauncher.LaunchRecorder());
        }

        private ICommand _WelcomeWindowNewRecordingCommand;
        public ICommand WelcomeWindowNewRecordingCommand => _WelcomeWindowNewRecordingCommand ?? (_WelcomeWindowNewRecordingCommand =
                                                               new RelayCommand(WelcomeWindowNewRecording, () => true));

        /// <summary>
        /// Closes the dialog only when OpenProject reports that a project was opened; otherwise the
        /// dialog stays up.
        /// </summary>
        private void WelcomeWindowOpenProject()
        {
            bool isProjectOpen = _projectManipulator.OpenProject();
            if (isProjectOpen)
            {
                WelcomeWindowViewService.DoActionAndClose(null);
            }
        }

        private ICommand _WelcomeWindowOpenProjectCommand;
        public ICommand WelcomeWindowOpenProjectCommand => _WelcomeWindowOpenProjectCommand ?? (_WelcomeWindowOpenProjectCommand =
            new RelayCommand(WelcomeWindowOpenProject, () => true));

        private void WelcomeWindowOpenRecentProject()
        {
            WelcomeWindowViewService.OpenSelectedRecentProject();
        }

        private ICommand _WelcomeWindowOpenRecentProjectCommand;
        public ICommand WelcomeWindowOpenRecentProjectCommand => _WelcomeWindowOpenRecentProjectCommand ?? (_WelcomeWindowOpenRecentProjectCommand =
            new RelayCommand(WelcomeWindowOpenRecentProject, () => true));

        /// <summary>
        /// The awaited result goes through the property setter, which raises
        /// AreTutorialsAvailable's notification.
        /// </summary>
        public async Task UpdateTutorialAvailabilityAsync()
        {
            AreTutorialsAvailable = await _connectionStrategy.IsConnectionAvailableAsync();
        }

        /// <summary>
        /// Starts the availability check without waiting and reloads tutorials at once, so the
        /// reload can run before AreTutorialsAvailable gets its new value.
        /// </summary>
        private void UpdateTutorialsPageAvailable()
        {
            UpdateTutorialAvailabilityAsync().NonAwaited();
            WelcomeWindowViewService.ReloadTutorials();
        }

        private ICommand _UpdateTutorialsPageAvailableCommand;
        public ICommand UpdateTutorialsPageAvailableCommand => _UpdateTutorialsPageAvailableCommand ?? (_UpdateTutorialsPageAvailableCommand =
                                                                   new RelayCommand(UpdateTutorialsPageAvailable, () => true));

        /// <summary>
        /// Closes the dialog without running any action.
        /// </summary>
        private void WelcomeWindowClose()
        {
            WelcomeWindowViewService.Close();
        }

        private ICommand _WelcomeWindowCloseCommand;
        public ICommand WelcomeWindowCloseCommand => _WelcomeWindowCloseCommand ?? (_WelcomeWindowCloseCommand =
            new RelayCommand(WelcomeWindowClose, () => true));
    }
}
