/*
 * Drives the recorder's WPF startup and shutdown on a Prism application backed by a DryIoc
 * container. OnStartup sets the UI culture and hands off to an already running instance before any
 * Prism setup. Then, through the base class, the shell window is created and OnInitialized brings
 * up services in a fixed order before handling the saved command-line arguments. Hotkeys are
 * registered once the window has a native handle. OnExit saves config, shuts down analytics and
 * disposes the single-instance guard and the container.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Helpers;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.NativeMethods.AnalyticsInterop;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.SingleInstance;
using CamtasiaRecorder.SystemAudio;
using CamtasiaRecorder.Localization;
using CamtasiaRecorder.Screen;
using Microsoft.Win32;
using Prism;
using Prism.Ioc;
using WPFSharedFiles.Analytics;
using WPFSharedFiles.Badging;
using WPFSharedFiles.CrashReporting;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.DpiAware;
using WPFSharedFiles.SingleInstance;
using Microphones = CamtasiaRecorder.Microphone;
using Application = System.Windows.Application;
using System.Resources;
using System.Windows.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using EditionConstantsCS;
using WPFFeatureSwitching;

namespace CamtasiaRecorder
{
    public partial class RecorderApp : PrismApplicationBase
    {
        /// <summary>
        /// Static, so there is one guard for the process; OnExit disposes it.
        /// </summary>
        private static readonly RecorderSingleInstance _singleInstance = new RecorderSingleInstance();
        /// <summary>
        /// Kept because OnInitialized runs later and still needs the original arguments for the
        /// command-line handler.
        /// </summary>
        private StartupEventArgs _startupArgs;

        protected override void OnStartup(StartupEventArgs e)
        {
            CultureLoader.InitializeUICulture();

            // check that this is the only instance, if not hand over to other instance and exit
            _singleInstance.EnsureIsFirstInstanceOrExit(e.Args);

            // Stored before base.OnStartup, which goes on to initialize the application and reach
            // OnInitialized, where these arguments are read.
            _startupArgs = e;
            base.OnStartup(e);
        }

        protected override Window CreateShell()
        {
            // Assigned to the static BadgingService before the window is resolved, so the window
            // and anything built with it can already use badges.
            BadgingService.BadgeRepository = Container.Resolve<IBadgeRepository>();

            var recorderWindow = Container.Resolve<RecorderWindow>();
            recorderWindow.SourceInitialized += Window_SourceInitialized;  // Hotkey registration will not work without handle

            return recorderWindow;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            var recorderWindowHandle = new WindowInteropHelper((Window)sender).Handle;

            // The registrar is given the handle before the broker registers hotkeys against it.
            var hotKeyRegistrar = Container.Resolve<IHotKeyRegistrar>();
            hotKeyRegistrar.SetWindowHandle(recorderWindowHandle);

            // SourceInitialized fires when the shell is first shown in base.OnInitialized, which
            // comes after LoadOptions, so these options are already loaded.
            var options = Container.Resolve<RecorderOptions>();
            var hotKeyBroker = Container.Resolve<IHotKeyBroker>();
            hotKeyBroker.RegisterAllHotKeys(options);
        }


        /// <summary>
        /// Crash reporting is set up before every other service. Config and options are loaded
        /// before the recorder and view models are initialized, and crash recovery runs only after
        /// all view models are ready.
        /// </summary>
        protected override void OnInitialized()
        {
            Container.Resolve<CrashReporter>().InitializeCrashReporting();
            Container.Resolve<FirstInstance>().ListenForOtherInstances();
            Container.Resolve<IRecorderConfig>().Load();
            Container.Resolve<IOptionsRepository>().LoadOptions();
            Container.Resolve<IAnalytics>().Initialize();
            // The native recorder gets the instance handle of the module that defines
            // RecorderWindow.
            Container.Resolve<IRecorder>().Initialize(Marshal.GetHINSTANCE(typeof(RecorderWindow).Module));
            Container.Resolve<RecorderWindowViewModel>().Initialize();

            Container.Resolve<Microphones.MicrophoneViewModel>().Initialize();
            Container.Resolve<SystemAudioViewModel>().Initialize();
            Container.Resolve<CameraViewModel>().Initialize();
            Container.Resolve<ScreenViewModel>().Initialize();
            Container.Resolve<CrashRecoveryManager>().Recover();

            base.OnInitialized();

            // Arguments are handled only after base.OnInitialized, so the shell and every service
            // initialized above already exist.
            Container.Resolve<ICommandLineArgHandler>().HandleArgs(_startupArgs.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Both the config save and the analytics shutdown resolve from the container, so they
            // must run before it is disposed below.
            Container.Resolve<IRecorderConfig>().Save();
            Container.Resolve<IAnalytics>().Shutdown();
            _singleInstance?.Dispose();
            (Container as IDisposable)?.Dispose();
            base.OnExit(e);
        }

        /// <summary>
        /// Virtual so a subclass can supply other DryIoc rules; by default it uses the Prism DryIoc
        /// extension's default rules.
        /// </summary>
        protected virtual DryIoc.Rules CreateContainerRules()
        {
            return DryIocContainerExtension.DefaultRules;
        }

        protected override IContainerExtension CreateContainerExtension()
        {
            var container = new DryIoc.Container(CreateContainerRules());
            return new DryIocContainerExtension(container);

        }

    }

    [ExcludeFromCodeCoverage]
    internal static class ApplicationExtensions
    {
        /// <summary>
        /// Returns null while the main window is not yet loaded, so callers can pass it as an
        /// optional owner window.
        /// </summary>
        public static Window GetSafeOwner(this Application @this)
        {
            return @this.MainWindow.IsLoaded ? @this.MainWindow : null;
        }
    }
}
