// The start standing in for the native engine's part in launching the editor. The engine creates its
// gates, builds the editor's container through EditorComposition, starts crash reporting, hands the features their app
// contexts, creates the application and the main window (through IMainWindow), starts the plug-in
// system on it, shows it, initializes the update service that the engine's update check reaches, runs
// the startup tasks once the window exists, and from then on hands each launch's arguments to the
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
            var engine = new EditorEngine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EditorEngine"));
            var container = EditorComposition.CreateContainer(engine.AllGates);
            EditorComposition.AddTimeline(container);
            EditorComposition.AddPreviewWindows(container);
            EditorComposition.AddIdentity(container);
            // The engine's crash handler tells the editor of a crash, which is tracked in the analytics.
            container.Resolve<IReveneraCrashReporter>().Initialize();

            var app = new App();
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

            // The update service starts in its idle (or disabled) state; the engine's update check,
            // which the startup tasks ask for, goes to it.
            var updateService = container.Resolve<ICamtasiaUpdateService>();
            updateService.Initialize();
            engine.UpdateService = updateService;

            engine.EditorState.CanExecuteCommands = true;
            container.Resolve<IEditorInitializer>().DoStartupTasksAfterEditorWndInit();

            engine.CommandLineArgHandler = container.Resolve<IEditorCommandLineArgHandler>();
            engine.HandOnArgs(args);
            var exitCode = app.Run();
            GC.KeepAlive(playbackStopper);
            return exitCode;
        }
    }
}
