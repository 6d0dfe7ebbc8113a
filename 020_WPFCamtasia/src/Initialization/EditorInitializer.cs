/*
 * Runs the editor's startup steps after its window is initialized. A new project is started, the
 * library and export destinations are loaded, and the saved themes are read. The first-run web
 * page is offered and the sign-in control is refreshed. If registration does not validate, the
 * sequence stops there. Otherwise the canvas is set up and updates are checked. An autosave
 * recovery, when one is handled, takes the place of both the command-line work and the welcome
 * window.
 */
using System;
using System.Globalization;
using System.Linq;
using EditionConstantsCS;
using InteropDependencies;
using InteropDependencies.ApplicationInfo;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ExternalWebAccess;
using Microsoft.Win32;
using Theming;
using Theming.Model;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.Project;

namespace WPFCamtasia.Initialization
{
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
        private readonly ILibraryViewModel _libraryViewModel;
        private readonly ShareManager _shareManager;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeFactory _themeFactory;
        private readonly IProgramInfoGate _programInfoGate;

        public EditorInitializer(IEditorInterop editorInterop, IProjectLoader projectLoader, IUrlLauncherGate urlLauncherGate, ILicenseStateValidator licenseStateValidator, IIdentityService identityService, ICanvasInitializer canvasInitializer, IAutoSaveRecoverer autoSaveRecoverer, ICommandLineExecutor commandLineExecutor, ICommandLineParser commandLineParser, IFirstRunWebPageLauncher firstRunWebPageLauncher, ILibraryViewModel libraryViewModel, ShareManager shareManager, IThemeProvider themeProvider, IThemeFactory themeFactory, IProgramInfoGate programInfoGate, ViewModel.EditorWelcomeWindowViewModel welcomeWindowViewModel)
        {
            // Each dependency is null-checked, so construction fails with ArgumentNullException
            // instead of a later null reference midway through startup.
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
            _libraryViewModel = libraryViewModel ?? throw new ArgumentNullException(nameof(libraryViewModel));
            _shareManager = shareManager ?? throw new ArgumentNullException(nameof(shareManager));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeFactory = themeFactory ?? throw new ArgumentNullException(nameof(themeFactory));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        public void DoStartupTasksAfterEditorWndInit()
        {
            _projectLoader.StartNewProject();

            // The library exists from the start, so library package imports and the engine's and the
            // team library's added assets reach it; the export destinations are listed before any
            // export (the command line's included) asks for the exporter.
            _libraryViewModel.LoadLibrary(CultureInfo.CurrentUICulture.Name);
            _shareManager.Initialize();

            // The saved themes are read; a fresh editor gets the default theme, whose logo is copied
            // from the media folder into the themes folder.
            _themeProvider.LoadThemesFromRepository();
            // The check runs only after the repository is loaded, so the default theme is added
            // only when no saved theme exists and never alongside saved ones.
            if (!_themeProvider.GetAll().Any())
            {
                _themeProvider.AddTheme(_themeFactory.CreateDefaultTheme(_programInfoGate.GetCamtasiaMediaResourceFolder()));
            }

            // The URL launch is wrapped in a delegate so the first-run launcher decides whether to
            // call it.
            FirstRunLauncherDelegate firstRunLauncherDelegate = () =>
            {
                _urlLauncherGate.LaunchFirstRunUrl();
            };

            // The launcher reads its state from the current-user registry hive through this
            // wrapper.
            _firstRunWebPageLauncher.LaunchFirstRunWebPage(firstRunLauncherDelegate, new RegistryKeyWrapper(Registry.CurrentUser));

            _identityService.RefreshSignInControl();

            // When validation fails, the method returns right after the sign-in refresh. Canvas
            // setup, the update check, autosave recovery, command-line execution and the welcome
            // window are all skipped.
            if (!_licenseStateValidator.ValidateRegistration())
                return;

            // The canvas is set up only for a validated registration, before any project, autosave
            // or command-line file is opened.
            _canvasInitializer.InitializeCanvasState();

            _editorInterop.CheckForUpdates(false);

            // A true result means an autosave project was handled, and then the command line is
            // not executed and the welcome window is not shown.
            if (!_autoSaveRecoverer.HandleAutoSaveProject())
            {
                // The executor gets the same parser instance whose FileName is read just below.
                _commandLineExecutor.ExecuteCommands(_commandLineParser);

                // With nothing handed to open, the welcome window offers the first step, when the
                // user keeps it shown on launch.
                if (string.IsNullOrEmpty(_commandLineParser.FileName) && _welcomeWindowViewModel.ShowWelcomeWindowOnLaunch)
                {
                    // For example, a launch with no file name and the setting on shows the window,
                    // while a launch naming a file skips it whatever the setting.
                    _welcomeWindowViewModel.ShowWelcomeWindow();
                }
            }
        }
    }
}
