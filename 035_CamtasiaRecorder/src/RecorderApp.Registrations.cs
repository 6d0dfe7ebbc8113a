/*
 * Wires the app's dependency injection: RecorderApp's Prism RegisterTypes hook forwards to one
 * static method for services and one for views and selection helpers. Nearly every registration is
 * a singleton, so each interface resolves to one shared instance for the app's lifetime. Because
 * the methods are public and static, the same wiring can run without a RecorderApp. Views need the
 * container itself, so RegisterViews takes a function that returns it instead of the container.
 */
using System;
using CamtasiaRecorder.Analytics;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.CommandLine;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Helpers;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.NativeMethods.AnalyticsInterop;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.RecordingUI;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.SingleInstance;
using CamtasiaRecorder.SystemAudio;
using CrashReportingDependencies;
using Prism.Ioc;
using Selection;
using Selection.UI;
using SharedManagedTypes;
using SharedManagedTypes.Logging;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using WPFRecorderInteropTypes;
using WPFSharedFiles.Analytics;
using WPFSharedFiles.Badging;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder
{
    public partial class RecorderApp
    {
        /// <summary>
        /// Prism calls this override during app startup to fill the container.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            RecorderRegistrations.RegisterServices(containerRegistry);
            // The lambda reads Container only when a dialog content is resolved, which is after
            // registration has finished.
            RecorderRegistrations.RegisterViews(containerRegistry, () => Container);
        }
    }

    /// <summary>
    /// Holds the registrations as static methods, so any IContainerRegistry can be filled with the
    /// app's wiring.
    /// </summary>
    public static class RecorderRegistrations
    {
        /// <summary>
        /// Registers every service the app and its view models resolve with the class that
        /// implements it. Services that keep state are singletons, so every view model shares
        /// one recorder, one config and one set of commands.
        /// </summary>
        public static void RegisterServices(IContainerRegistry containerRegistry)
        {
            // System wrappers
            containerRegistry.RegisterSingleton<IRegistry, RegistryWrap>();
            // Wrapping the file system and registry lets classes depend on interfaces rather than
            // on static .NET calls.
            containerRegistry.RegisterSingleton<IDirectory, DirectoryWrap>();
            containerRegistry.RegisterSingleton<IFile, FileWrap>();
            containerRegistry.RegisterSingleton<IUniqueNameCreator, UniqueNameCreator>();
            // Only sub-namespaces of WPFSharedFiles are imported, so types in that namespace
            // itself are named in full.
            containerRegistry.RegisterSingleton<WPFSharedFiles.IProcessWrapper, WPFSharedFiles.ProcessWrapper>();
            containerRegistry.RegisterSingleton<IErrorLogger, ErrorLogger>();
            containerRegistry.RegisterSingleton<WPFSharedFiles.Registry.IRegistryManager, WPFSharedFiles.Registry.RegistryManager>();
            containerRegistry.RegisterSingleton<IBadgeRepository, BadgeRepository>();

            // The native recorder, analytics and crash reporting
            containerRegistry.RegisterSingleton<IRecorder, Recorder>();
            // Fully qualified because, inside this namespace, the bare name Analytics would
            // resolve to the CamtasiaRecorder.Analytics namespace.
            containerRegistry.RegisterSingleton<IAnalytics, NativeMethods.AnalyticsInterop.Analytics>();
            containerRegistry.RegisterSingleton<ICrashAnalyticsService, CrashAnalyticsService>();
            containerRegistry.RegisterSingleton<ICrashHandlerFactory, CrashHandlerFactory>();
            // Registered by its concrete type, so consumers ask for CrashReporter itself.
            containerRegistry.RegisterSingleton<CrashReporter>();
            containerRegistry.RegisterSingleton<IWindowEnumerator, WindowEnumerator>();
            containerRegistry.RegisterSingleton<ICameraFormatProvider, CameraFormatProvider>();

            // Settings, options, state and commands
            containerRegistry.RegisterSingleton<IRecorderConfig, RecorderConfig>();
            // A single RecorderOptions instance, so values that OptionsRepository loads or saves
            // are seen by every class holding it, such as RecorderWindowViewModel.
            containerRegistry.RegisterSingleton<RecorderOptions>();
            containerRegistry.RegisterSingleton<IOptionsRepository, OptionsRepository>();
            // RecorderState is shared, and its recording state gates the CanExecute of the
            // recording commands.
            containerRegistry.RegisterSingleton<RecorderState>();
            // RecorderCommands is shared, so handlers registered by one view model and invokers
            // such as hot keys meet on the same composite commands.
            containerRegistry.RegisterSingleton<IRecorderCommands, RecorderCommands>();

            // Dialogs
            containerRegistry.RegisterSingleton<IRecorderDialogDisplayer, RecorderDialogDisplayer>();
            containerRegistry.RegisterSingleton<ISaveFileDialogWrapper, SaveFileDialogWrapper>();
            containerRegistry.RegisterSingleton<WPFCommonFiles.Wrappers.IApplicationMainWindowWrapper, WPFCommonFiles.Wrappers.ApplicationMainWindowWrapper>();
            containerRegistry.RegisterSingleton<IRecordWindowRule, ExcludeRecorderWindowRule>();
            containerRegistry.RegisterSingleton<SDKErrorHandler>();

            // Hot keys
            containerRegistry.RegisterSingleton<IHotKeySystemWrapper, HotKeySystemWrapper>();
            containerRegistry.RegisterSingleton<IHotKeyRegistrar, HotKeyRegistrar>();
            containerRegistry.RegisterSingleton<IHotKeyBroker, HotKeyBroker>();
            containerRegistry.RegisterSingleton<IHotKeyDialogHelper, HotKeyDialogHelper>();

            // Recording files, crash recovery and the editor
            containerRegistry.RegisterSingleton<ITempTrecFile, TempTrecFile>();
            containerRegistry.RegisterSingleton<ICrashRecovery, CrashRecovery>();
            // One class serves both interfaces; RecorderWindowViewModel takes ICrashRecoveryState
            // to mark the recovery folder.
            containerRegistry.RegisterSingleton<ICrashRecoveryState, CrashRecovery>();
            containerRegistry.RegisterSingleton<IRecorderFileNameRulePicker, RecorderFileNameRulePicker>();
            containerRegistry.RegisterSingleton<IRecordingFileManager, RecordingFileManager>();
            containerRegistry.RegisterSingleton<IEditorLauncher, EditorLauncher>();
            containerRegistry.RegisterSingleton<IEditorPathProvider, EditorPathProvider>();

            // The command line, also as a second launch hands it over
            containerRegistry.RegisterSingleton<RecorderCommandLineParser>();
            containerRegistry.RegisterSingleton<ICommandLineArgHandler, RecorderCommandLineHandler>();
            containerRegistry.RegisterSingleton<IMutexNameProvider, RecorderMutexNameProvider>();
            containerRegistry.RegisterSingleton<INamedPipeServerStreamFactory, NamedPipeServerStreamFactory>();
            containerRegistry.RegisterSingleton<FirstInstance>();

            // The window and its view models, one of each
            containerRegistry.RegisterSingleton<RecorderWindowViewModel>();
            containerRegistry.RegisterSingleton<MicrophoneViewModel>();
            containerRegistry.RegisterSingleton<SystemAudioViewModel>();
            containerRegistry.RegisterSingleton<CameraViewModel>();
            containerRegistry.RegisterSingleton<ScreenViewModel>();
        }

        /// <summary>
        /// The windows and dialog contents, which the container builds for the services.
        /// </summary>
        public static void RegisterViews(IContainerRegistry containerRegistry, Func<IContainerProvider> container)
        {
            // Resolves the requested type from the container and casts it; a type that is not
            // ReusableDialogContent throws InvalidCastException.
            containerRegistry.RegisterInstance<ReusableDialogContentCreatorFunc>(type => (ReusableDialogContent)container().Resolve(type));
            containerRegistry.RegisterSingleton<IReusableDialogFactory, ReusableDialogFactory>();
            // One RegionSelectionWindow instance is reused for every selection.
            containerRegistry.RegisterSingleton<RegionSelectionWindow>();
            containerRegistry.RegisterSingleton<IRecordingWindowDisplayer, RecordingWindowDisplayer>();
            containerRegistry.RegisterSingleton<WPFSharedFiles.ITimerWrapperFactory, WPFSharedFiles.TimerWrapperFactory>();

            // The custom region selection, in the Selection library's selection window
            containerRegistry.RegisterSingleton<IRegionCustomSelector, RegionCustomSelector>();
            containerRegistry.RegisterSingleton<ISelectionProvider, RegionSelectionProvider>();
            containerRegistry.RegisterSingleton<ISelectionWindowFactory, SelectionWindowFactory>();
            containerRegistry.RegisterSingleton<IScreenFinder, ScreenFinder>();
            containerRegistry.RegisterSingleton<IWindowFinder, WindowFinder>();
        }
    }
}
