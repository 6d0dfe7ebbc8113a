/*
 * View model behind the startup welcome window. The constructor reads the show-on-launch setting
 * and the recent projects from the editor interop, then starts a tutorial connectivity check. Its
 * commands do not open projects themselves. To open a file, the path is written into the shared
 * command line parser's FileName and then OpenProjectRequested is raised, while new project and
 * new recording raise their own events, leaving the actual work to whoever handles those events.
 * Tutorial links come from the URL launcher gate, chosen by whether registration is valid.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCamtasia.Helpers;
using WPFCamtasia.Project;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Project;
using IStartupRecorderLauncher = WPFCamtasia.Helpers.IStartupRecorderLauncher;
using IOpenProjectHelper = WPFCommonFiles.Project.IOpenProjectHelper;
using WPFCommonFiles.Templates;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registry;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCamtasia.ViewModel
{
    public class StartupWelcomeWindowViewModel : ViewModelBase, IWelcomeWindowViewModel, ICommandLineExecutor
    {
        private readonly IEditorInterop _editorInteropManager;
        private readonly ICommandLineParser _commandLineParser;
        private readonly ILicenseState _licenseState;
        private readonly IEditorConfig _editorConfig;
        private readonly IConnectionStrategy _connectionStrategy;
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly IStartupRecorderLauncher _startupRecorderLauncher;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly ITemplateManagerLauncher _templateManagerLauncher;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        public event EventHandler NewProjectRequested;
        public event EventHandler OpenProjectRequested;
        public event EventHandler NewRecordingRequested;

        public event EventHandler TutorialsChanged;

        private bool _showWelcomeWindowOnLaunch;
        public bool ShowWelcomeWindowOnLaunch
        {
            get => _showWelcomeWindowOnLaunch;
            set
            {
                // Every real change is written through to native config, while assigning the
                // current value does nothing. As a result, the constructor's initial load writes
                // back only when the stored setting is true.
                if (_showWelcomeWindowOnLaunch == value)
                    return;

                _showWelcomeWindowOnLaunch = value;
                _editorInteropManager.SetNativeConfigBoolValue(NativeConfigType.ShowWelcomeWindowOnLaunch_Camtasia, value);

                OnPropertyChanged(nameof(ShowWelcomeWindowOnLaunch));
            }
        }

        /// <summary>
        /// Starts as true, so tutorials are shown as available until the first connectivity check
        /// completes.
        /// </summary>
        private bool _AreTutorialsAvailable = true;
        public bool AreTutorialsAvailable
        {
            get => _AreTutorialsAvailable;
            set => SetProperty(ref _AreTutorialsAvailable, value);
        }

        public StartupWelcomeWindowViewModel(
            IEditorInterop editorInteropManager,
            ICommandLineParser commandLineParser,
            ILicenseState licenseState,
            IEditorConfig editorConfig,
            IConnectionStrategy connectionStrategy,
            IOpenProjectHelper openProjectHelper,
            IStartupRecorderLauncher startupRecorderLauncher,
            ITemplatePopulator templatePopulator,
            ITemplateManagerLauncher templateManagerLauncher,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker
        )
        {
            _editorInteropManager = editorInteropManager ?? throw new ArgumentNullException("editorInteropManager");
            _commandLineParser = commandLineParser ?? throw new ArgumentNullException("commandLineParser");
            _licenseState = licenseState ?? throw new ArgumentNullException("licenseState");
            _editorConfig = editorConfig ?? throw new ArgumentNullException("editorConfig");
            _connectionStrategy = connectionStrategy ?? throw new ArgumentNullException("connectionStrategy");
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException("openProjectHelper");
            _startupRecorderLauncher = startupRecorderLauncher ?? throw new ArgumentNullException("startupRecorderLauncher");
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException("projectAnalyticsEventTracker");
            _templateManagerLauncher = templateManagerLauncher ?? throw new ArgumentNullException("templateManagerLauncher");
            TemplatePopulator = templatePopulator ?? throw new ArgumentNullException("templatePopulator");

            // Must run after _editorInteropManager is assigned, because the property setter writes
            // through it.
            ShowWelcomeWindowOnLaunch = _editorInteropManager.GetNativeConfigBoolValue(NativeConfigType.ShowWelcomeWindowOnLaunch_Camtasia);

            // Must be set before any read of WelcomeWindowTutorialsUrl or TutorialsPages, since
            // both call the gate.
            _urlLauncherGate = editorInteropManager.GetUrlLauncherGate();

            LoadRecentProjects();

            UpdateTutorialsPageAvailable();
        }

        /// <summary>
        /// Every open path in this class comes through here, and the path is stored in the shared
        /// command line parser. The event carries only EventArgs.Empty, so the path reaches
        /// handlers only through the parser's FileName.
        /// </summary>
        public void OpenProject(string path)
        {
            _commandLineParser.FileName = path;
            OpenProjectRequested?.Invoke(this, EventArgs.Empty);
        }

        private ObservableCollection<string> _fullPathRecentProjects;
        public ObservableCollection<string> FullPathRecentProjects
        {
            get => _fullPathRecentProjects;
            set => SetProperty(ref _fullPathRecentProjects, value);
        }

        private string _SelectedFullPathRecentProjects;
        public string SelectedFullPathRecentProjects
        {
            get => _SelectedFullPathRecentProjects;
            set => SetProperty(ref _SelectedFullPathRecentProjects, value);
        }

        public ITemplatePopulator TemplatePopulator { get; }

        private TemplateData _selectedTemplate;
        public TemplateData SelectedTemplate
        {
            get => _selectedTemplate;
            set => SetProperty(ref _selectedTemplate, value);
        }

        public string WelcomeWindowTutorialsUrl => GetTutorialsCarouselRedirect();

        /// <summary>
        /// Builds a new one-element collection on every read, holding the same redirect URL as
        /// WelcomeWindowTutorialsUrl.
        /// </summary>
        public ObservableCollection<Uri> TutorialsPages => new ObservableCollection<Uri> { new Uri(GetTutorialsCarouselRedirect()) };

        private string GetTutorialsCarouselRedirect()
        {
            // Registration is checked on each call, so a change in registration state switches
            // between the registered and unregistered tutorial targets on the next read.
            return _licenseState.IsRegistrationValid() ? _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.WelcomeWindowTutorialsRegistered)
                                                       : _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.WelcomeWindowTutorialsUnregistered);
        }

        private void LoadRecentProjects()
        {
            var recentProjects = _editorInteropManager.GetRecentProjects();
            FullPathRecentProjects = new ObservableCollection<string>(recentProjects);
        }

        private ICommand _WelcomeWindowNewProjectCommand;
        /// <summary>
        /// Commands in this class are created on first access and cached. Their CanExecute always
        /// returns true, so any precondition is checked inside the action itself.
        /// </summary>
        public ICommand WelcomeWindowNewProjectCommand => _WelcomeWindowNewProjectCommand ?? (_WelcomeWindowNewProjectCommand = new RelayCommand(WelcomeWindowNewProject, () => true));
        private void WelcomeWindowNewProject()
        {
            // The request event is raised before the analytics call, so tracking runs only after
            // the handlers return.
            NewProjectRequested?.Invoke(this, EventArgs.Empty);
            _projectAnalyticsEventTracker.NewProject();
        }

        private ICommand _WelcomeWindowOpenProjectCommand;
        public ICommand WelcomeWindowOpenProjectCommand => _WelcomeWindowOpenProjectCommand ?? (_WelcomeWindowOpenProjectCommand = new RelayCommand(WelcomeWindowOpenProject, () => true));
        private void WelcomeWindowOpenProject()
        {
            var fullPath = _openProjectHelper.OpenProjectPrompt();
            // A null or blank path from the prompt means nothing was chosen, and nothing happens.
            // Otherwise a forced, blocking full garbage collection runs before the project is
            // opened.
            if (!string.IsNullOrWhiteSpace(fullPath))
            {
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                OpenProject(fullPath);
            }
        }

        private ICommand _WelcomeWindowOpenRecentProjectCommand;
        /// <summary>
        /// Passes the current SelectedFullPathRecentProjects to OpenProject as it stands.
        /// </summary>
        public ICommand WelcomeWindowOpenRecentProjectCommand => _WelcomeWindowOpenRecentProjectCommand ?? (_WelcomeWindowOpenRecentProjectCommand = new RelayCommand(() => OpenProject(SelectedFullPathRecentProjects), () => true));

        private ICommand _welcomeWindowOpenTemplateCommand;
        /// <summary>
        /// Does nothing if no template is selected.
        /// </summary>
        public ICommand WelcomeWindowOpenTemplateCommand => _welcomeWindowOpenTemplateCommand ?? (_welcomeWindowOpenTemplateCommand = new RelayCommand(() => { if (SelectedTemplate != null) OpenProject(SelectedTemplate.TemplateProjectFullPath); }, () => true));

        public void ExecuteCommands(ICommandLineParser commands)
        {
            // Copies the parsed command line into the shared parser and raises
            // NewProjectRequested, not OpenProjectRequested, so handlers of that event find the
            // copied values in the parser.
            _commandLineParser.AssignFrom(commands);
            NewProjectRequested?.Invoke(this, EventArgs.Empty);
        }

        private ICommand _WelcomeWindowNewRecordingCommand;
        public ICommand WelcomeWindowNewRecordingCommand => _WelcomeWindowNewRecordingCommand ?? (_WelcomeWindowNewRecordingCommand = new RelayCommand(WelcomeWindowNewRecording, () => true));
        private void WelcomeWindowNewRecording()
        {
            // NewRecordingRequested is raised only when LaunchRecorder returns true for the
            // recorder path reported by the program info gate.
            if (_startupRecorderLauncher.LaunchRecorder(_editorInteropManager.GetProgramInfoGate().GetRecorderPath()))
            {
                NewRecordingRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        public async Task UpdateTutorialAvailabilityAsync()
        {
            // Replaces AreTutorialsAvailable with the result of the connection check once it
            // completes.
            AreTutorialsAvailable = await _connectionStrategy.IsConnectionAvailableAsync();
        }

        private ICommand _UpdateTutorialsPageAvailableCommand;

        public ICommand UpdateTutorialsPageAvailableCommand => _UpdateTutorialsPageAvailableCommand ?? (_UpdateTutorialsPageAvailableCommand = new RelayCommand(UpdateTutorialsPageAvailable, () => true));

        public void UpdateTutorialsPageAvailable()
        {
            // The check is started without being awaited, and TutorialsChanged is raised right
            // away. Handlers can therefore run before AreTutorialsAvailable holds the new result.
            UpdateTutorialAvailabilityAsync().NonAwaited();

            TutorialsChanged?.Invoke(this, EventArgs.Empty);
        }

        private ICommand _newProjectFromTemplateCommand;

        public ICommand NewProjectFromTemplateCommand => _newProjectFromTemplateCommand ?? (_newProjectFromTemplateCommand = new RelayCommand(NewProjectFromTemplate, () => true));

        private void NewProjectFromTemplate()
        {
            // OpenProject is handed to the template manager as its callback, so any path passed
            // back goes through the same FileName-then-OpenProjectRequested route.
            _templateManagerLauncher.NewProjectFromTemplate(OpenProject, string.Empty);
        }
    }
}
