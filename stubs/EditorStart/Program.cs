// The start standing in for the native engine's part in launching the editor. A second launch hands its
// arguments to the running editor (020's SingleInstance) and ends. The engine creates its
// gates, builds the editor's container through EditorComposition, starts crash reporting, hands the features their app
// contexts, creates the application, restores the signed-in user's cached profile, creates the main window (through IMainWindow), starts the plug-in
// system on it, shows it, gives the engine its handle and initializes its view model, initializes the update service that the engine's update check reaches, runs
// the auto-save and recovery checks and the startup tasks once the window exists, adjusts the window after them, and from then on hands each launch's arguments to the
// editor's command-line handler. The main timeline's view model is registered beside the container's
// classes, where WPF runs.
using System;
using System.IO;
using Editor;
using InteropDependencies;
using WPFCamtasia;
using WPFCamtasia.ErrorHandling;
using WPFCamtasia.Initialization;
using System.Windows;
using System.Windows.Interactivity;
using WPFCommonFiles.Dialog;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Updater;
using WPFSharedFiles.Analytics;

namespace EditorStart
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            using var singleInstance = new SingleInstance();
            if (!singleInstance.IsFirstInstance())
            {
                singleInstance.PassArgsToFirstInstance(args);
                return 0;
            }

            var engine = new EditorEngine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EditorEngine"));
            var container = EditorComposition.CreateContainer(engine.AllGates);
            EditorComposition.AddTimeline(container);
            EditorComposition.AddPreviewWindows(container);
            EditorComposition.AddIdentity(container);
            // The engine's crash handler tells the editor of a crash, which is tracked in the analytics.
            container.Resolve<IReveneraCrashReporter>().Initialize();

            var app = new App();
            // The application's resources (App.xaml), loaded as an application's generated start does.
            app.InitializeComponent();
            // The profile cached when the editor last closed is restored before anything asks whether
            // the user is signed in; the engine caches it again when the editor closes.
            var identityService = (IdentityIntegration.IdentityServiceIntegration)container.Resolve<WPFCommonFiles.Identity.IIdentityService>();
            identityService.RestoreUserProfileFromCache(container.Resolve<IdentityIntegration.IIdentityCache>());
            engine.UserProfileCache = identityService.CacheUserProfile;
            // Playback pauses whenever a preview window opens, for as long as the editor runs.
            var playbackStopper = container.Resolve<WPFCamtasia.Preview.PlaybackStopper>();
            // The engine's dialog requests are answered for as long as the interop holds the displayer.
            container.Resolve<NativeDialogDisplayer>();
            // Errors the engine meets in native code are shown through the editor's interpreter.
            var nativeErrorInterpreter = container.Resolve<INativeErrorInterpreter>();
            engine.EditorInterop.NativeError += (sender, e) => nativeErrorInterpreter.InterpretNativeError(e.ErrorData);
            // The features find their app contexts in the shared list; the plug-in system starts once the
            // main window has loaded.
            EditorComposition.AddAppContexts(container, CamtasiaContextList.Instance);
            var mainWindow = container.Resolve<IMainWindow>();
            Interaction.GetBehaviors((DependencyObject)mainWindow).Add(new InitExtensibilityBehavior());
            mainWindow.Show();
            // The window's handle exists once it is shown; the view model then starts its tool manager.
            mainWindow.SetEditorWnd();
            ((WPFCamtasia.ViewModel.IMainWindowViewModel)mainWindow.DataContext).Initialize();

            // The update service starts in its idle (or disabled) state; the engine's update check,
            // which the startup tasks ask for, goes to it.
            var updateService = container.Resolve<ICamtasiaUpdateService>();
            updateService.Initialize();
            engine.UpdateService = updateService;

            // The startup tasks and the recovery prompt read what these checks found.
            container.Resolve<WPFCommonFiles.Project.IAutoSaveRecoverer>().CheckForRecoverableAutoSave();
            container.Resolve<WPFCommonFiles.Project.IProjectRecoverer>().CheckForRecoveredProject();
            engine.EditorState.CanExecuteCommands = true;
            container.Resolve<IEditorInitializer>().DoStartupTasksAfterEditorWndInit();
            // The canvas is sized to its host once the startup tasks have run.
            mainWindow.AdjustWindowPropertiesOnFirstShow();

            engine.CommandLineArgHandler = container.Resolve<IEditorCommandLineArgHandler>();
            // A later launch's arguments reach the handler too.
            singleInstance.SetCommandExecutor(new SecondLaunchExecutor(singleInstance, engine));
            singleInstance.ReceiveArgsFromOtherInstance();
            engine.HandOnArgs(args);
            var exitCode = app.Run();
            GC.KeepAlive(playbackStopper);
            return exitCode;
        }
    }
}
