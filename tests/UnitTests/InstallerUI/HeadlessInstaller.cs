/*
 * Runs the installer's bootstrapper application against a StandInEngine with no window, so tests
 * can drive detect, plan and apply end to end. A test's action runs inside Run as the UI: it calls
 * Detect or presses view-model commands, and the engine's callbacks come back to the overrides
 * here. Two events turn the engine's completions into blocking waits, one for detect and one for
 * apply. A shared IsCancelling flag set by Cancel is copied into each cancellable callback's args.
 * The restart dialog, the files-in-use dialog and the process launch are answered from properties
 * the test sets.
 */
using System;
using System.Linq;
using System.Threading;
using CamtasiaInstallerUI;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Helpers;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Properties;
using CamtasiaInstallerUI.ViewModel;
using CamtasiaInstallerUI.Windows;
using WixToolset.BootstrapperApplicationApi;
using Xunit;

namespace UnitTests.InstallerUI
{
    /// <summary>
    /// The installer's bootstrapper application on the stand-in engine, set up as Program.Main sets it,
    /// without its WPF window: what the window and its dispatcher do (switch the panels, answer the
    /// engine's callbacks that touch them, the cancel and restart dialogs) is done here, as the window
    /// does it, on the real view models. The test's steps run as the application's UI.
    /// </summary>
    internal sealed class HeadlessInstaller : CamtasiaBootstrapperApplication, ICamtasiaBootstrapperApplication, IWindowDisplayer, IProcessLauncher
    {
        /// <summary>
        /// Every wait fails its assertion after ten seconds instead of hanging the test run.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly Action<HeadlessInstaller> _ui;
        private readonly ManualResetEventSlim _detected = new ManualResetEventSlim();
        private readonly ManualResetEventSlim _applied = new ManualResetEventSlim();

        private HeadlessInstaller(Action<HeadlessInstaller> ui)
        {
            _ui = ui;
        }

        public MainWindowViewModel ViewModel { get; private set; }
        public bool IsCancelling { get; set; }
        public Action<HeadlessInstaller> DuringApply { get; set; }
        public Action<FilesInUseViewModel> AnswerFilesInUse { get; set; }
        public bool RestartNow { get; set; }
        public string Launched { get; private set; }
        public BOOTSTRAPPER_SHUTDOWN_ACTION ShutdownAction { get; private set; }

        /// <summary>
        /// An engine started with the action, keeping its state in the given folder (a new one by default).
        /// </summary>
        public static StandInEngine Engine(LaunchAction action = LaunchAction.Install, string stateFolder = null)
        {
            var engine = new StandInEngine(new BootstrapperCommand(action, Display.Full), new WixToolset.BootstrapperApplicationApi.BootstrapperApplicationData());
            // A fresh random folder by default keeps each engine's installed state apart. Passing
            // an earlier engine's folder lets a new run see what that one installed.
            engine.StateFolder = stateFolder ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            foreach (var variable in Program.BundleVariables)
            {
                // Values containing '[' are marked as formatted, so the engine expands the
                // bracketed variable references in them.
                engine.SetVariableString(variable.Key, variable.Value, variable.Value.Contains('['));
            }

            return engine;
        }

        public static HeadlessInstaller Run(StandInEngine engine, Action<HeadlessInstaller> ui)
        {
            var application = new HeadlessInstaller(ui);
            engine.Run(application);
            return application;
        }

        public void Detect()
        {
            engine.Detect();
            // Blocks until OnDetectComplete sets the event, and fails the test after the timeout.
            Assert.True(_detected.Wait(Timeout));
        }

        public int WaitForApply()
        {
            Assert.True(_applied.Wait(Timeout));
            // Reset after each wait, so a second apply in the same run, such as a modify after a
            // repair, waits for its own completion.
            _applied.Reset();
            return ExitCode;
        }

        protected override void Run()
        {
            // The application is passed for all three of the view model's service arguments, so
            // the view models reach the running-check, restart and launch answers implemented
            // below.
            ViewModel = new MainWindowViewModel(this, this, this, new WindowEventAggregator());
            // The internal state starts at Install. Detection and the panels may change it, and
            // OnApplyComplete later parses it into the finish state.
            SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Install");
            _ui(this);
        }

        bool ICamtasiaBootstrapperApplication.CheckCamtasiaRunning()
        {
            ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();
            // When anything blocking is found, the running panel is shown, and returning true
            // reports the block to the caller. The uninstall test holds the editor's mutex to
            // reach this branch.
            if (ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None)
            {
                ViewModel.CurrentInstallState = InstallState.CSIsRunning;
            }

            return ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None;
        }

        bool ICamtasiaBootstrapperApplication.Cancel()
        {
            IsCancelling = true;
            // This only flags and records the choice. Cancellation reaches the engine through the
            // next callback that copies IsCancelling into args.Cancel, and the recorded Cancel
            // state later becomes FinishState.Cancel.
            SetBootstrapperInternalState("Cancel");
            return true;
        }

        /// <summary>
        /// Answers the restart dialog from RestartNow instead of showing it.
        /// </summary>
        bool IWindowDisplayer.ShowRestartWindow() => RestartNow;

        /// <summary>
        /// Records the path instead of starting a process.
        /// </summary>
        void IProcessLauncher.Launch(string processPath) => Launched = processPath;

        protected override void OnDetectComplete(DetectCompleteEventArgs args) => _detected.Set();

        /// <summary>
        /// Apply follows planning at once, with no parent window handle.
        /// </summary>
        protected override void OnPlanComplete(PlanCompleteEventArgs args) => engine.Apply(IntPtr.Zero);

        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            ViewModel.CurrentInstallState = InstallState.Progress;
            args.Cancel = IsCancelling;
        }

        protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args) => args.Cancel = IsCancelling;

        protected override void OnCacheAcquireResolving(CacheAcquireResolvingEventArgs args) => args.Cancel = IsCancelling;

        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args) => args.Cancel = IsCancelling;

        /// <summary>
        /// These empty overrides keep the base class's handling of the callbacks from running.
        /// </summary>
        protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
        }

        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
        }

        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
        }

        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            // Each progress report feeds ProgressVM and then gives the test's DuringApply hook a
            // chance to act mid-apply, before the cancel flag is read.
            ViewModel.ProgressVM.ExecuteProgressChanged(args.OverallPercentage);
            DuringApply?.Invoke(this);
            args.Cancel = IsCancelling;
        }

        protected override void OnProgress(ProgressEventArgs args) => args.Cancel = IsCancelling;

        protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
            var filesInUse = new FilesInUseViewModel(this, args.Files);
            AnswerFilesInUse(filesInUse);
            // A dialog that was not confirmed answers Cancel. One confirmed with AutoClose answers
            // Ok, and any other confirmed option answers Ignore.
            args.Result = filesInUse.DialogResult != true ? Result.Cancel
                : filesInUse.FilesInUseOption == FilesInUseOption.AutoClose ? Result.Ok : Result.Ignore;
        }

        protected override void OnError(ErrorEventArgs args)
        {
            ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, args.ErrorCode);
            ViewModel.ErrorMessageVM.ErrorMessage = new ErrorMessageRetriever().GetErrorMessageForErrorCode(args.ErrorCode, args.ErrorMessage, args.Data);
            ViewModel.CurrentInstallState = InstallState.ErrorMessage;
        }

        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            ExitCode = args.Status;
            IsRestartRequired = args.Restart == ApplyRestart.RestartRequired;
            // Only success, or a status whose low 16 bits are 1602, reaches the Finished panel;
            // 1602 is what a cancelled apply ends with in these tests. Any other failure keeps the
            // panel OnError chose. The internal state string must name a FinishState member, or
            // Enum.Parse throws.
            if (ExitCode >= 0 || (ExitCode & 0xFFFF) == 1602)
            {
                ViewModel.CurrentInstallState = InstallState.Finished;
                ViewModel.FinishedVM.FinishState = Enum.Parse<FinishState>(GetBootstrapperInternalState());
            }

            // Set last, so a waiting test sees the panels and ExitCode already updated.
            _applied.Set();
        }

        protected override void OnShutdown(ShutdownEventArgs args)
        {
            // The action is recorded after the base handler has run, so the test sees it as the
            // application leaves it.
            base.OnShutdown(args);
            ShutdownAction = args.Action;
        }
    }
}
