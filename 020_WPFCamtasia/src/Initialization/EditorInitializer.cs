using System;
using EditionConstantsCS;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ExternalWebAccess;
using Microsoft.Win32;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Project;

namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// Runs the editor's startup steps once the editor window exists. The order matters, because a
    /// failed licence check ends the sequence early.
    /// </summary>
    public class EditorInitializer : IEditorInitializer
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IProjectLoader _projectLoader;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly ILicenseStateValidator _licenseStateValidator;
        private readonly IIdentityService _identityService;
        private readonly ICanvasInitializer _canvasInitializer;
        private readonly IAutoSaveRecoverer _autoSaveRecoverer;
        private readonly ICommandLineExecutor _commandLineExecutor;

        private readonly ICommandLineParser _commandLineParser;
        private readonly IFirstRunWebPageLauncher _firstRunWebPageLauncher;
        private readonly ViewModel.EditorWelcomeWindowViewModel _welcomeWindowViewModel;

        public EditorInitializer(IEditorInterop editorInterop, IProjectLoader projectLoader, IUrlLauncherGate urlLauncherGate, ILicenseStateValidator licenseStateValidator, IIdentityService identityService, ICanvasInitializer canvasInitializer, IAutoSaveRecoverer autoSaveRecoverer, ICommandLineExecutor commandLineExecutor, ICommandLineParser commandLineParser, IFirstRunWebPageLauncher firstRunWebPageLauncher, ViewModel.EditorWelcomeWindowViewModel welcomeWindowViewModel)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _projectLoader = projectLoader ?? throw new ArgumentNullException(nameof(projectLoader));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _licenseStateValidator = licenseStateValidator ?? throw new ArgumentNullException(nameof(licenseStateValidator));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _canvasInitializer = canvasInitializer ?? throw new ArgumentNullException(nameof(canvasInitializer));
            _autoSaveRecoverer = autoSaveRecoverer ?? throw new ArgumentNullException(nameof(autoSaveRecoverer));
            _commandLineExecutor = commandLineExecutor ?? throw new ArgumentNullException(nameof(commandLineExecutor));
            _commandLineParser = commandLineParser ?? throw new ArgumentNullException(nameof(commandLineParser));
            _firstRunWebPageLauncher = firstRunWebPageLauncher ?? throw new ArgumentNullException(nameof(firstRunWebPageLauncher));
            _welcomeWindowViewModel = welcomeWindowViewModel ?? throw new ArgumentNullException(nameof(welcomeWindowViewModel));
        }

        public void DoStartupTasksAfterEditorWndInit()
        {
            // A new project is opened before anything else, so later steps, including autosave
            // recovery and command-line import, always have a project to act on.
            _projectLoader.StartNewProject();

            // The launcher opens the first-run page only by calling this delegate, so it can skip
            // the gate entirely.
            FirstRunLauncherDelegate firstRunLauncherDelegate = () =>
            {
                _urlLauncherGate.LaunchFirstRunUrl();
            };

            _firstRunWebPageLauncher.LaunchFirstRunWebPage(firstRunLauncherDelegate, new RegistryKeyWrapper(Registry.CurrentUser));

            _identityService.RefreshSignInControl();

            // If registration does not validate, the canvas setup, update check, autosave recovery
            // and command-line tasks are all skipped.
            if (!_licenseStateValidator.ValidateRegistration())
                return;

            _canvasInitializer.InitializeCanvasState();

            _editorInterop.CheckForUpdates(false);

            // Command-line tasks run only when no autosaved project was handled, so a recovered
            // autosave takes precedence over files passed at launch.
            if (!_autoSaveRecoverer.HandleAutoSaveProject())
            {
                _commandLineExecutor.ExecuteCommands(_commandLineParser);

                // With nothing handed to open, the welcome window offers the first step, when the
                // user keeps it shown on launch.
                if (string.IsNullOrEmpty(_commandLineParser.FileName) && _welcomeWindowViewModel.ShowWelcomeWindowOnLaunch)
                {
                    _welcomeWindowViewModel.ShowWelcomeWindow();
                }
            }
        }
    }
}
