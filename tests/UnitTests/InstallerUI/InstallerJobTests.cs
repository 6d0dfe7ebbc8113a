/*
 * Drives whole installer jobs through HeadlessInstaller on a StandInEngine: install, repair,
 * modify, uninstall, cancel, error and restart. Each job presses the same view-model commands the
 * panels bind to. Each test builds an engine, sometimes primes it with package results or files in
 * use, and runs its steps as the application's UI. It then checks the engine's recorded package
 * and feature states alongside the view models. Tests that need an installed product first run a
 * complete install, then start a second engine on the same state folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.ViewModel;
using EditionConstantsCS;
using WixToolset.BootstrapperApplicationApi;
using Xunit;

namespace UnitTests.InstallerUI
{
    /// <summary>
    /// The installer's jobs on the stand-in engine, through the bootstrapper application and the
    /// panels' view models as the main window joins them.
    /// </summary>
    public class InstallerJobTests
    {
        private const string Main = "CamtasiaStudioInstallerx64";
        /// <summary>
        /// Feature keys in the engine's FeatureStates are the package id, a slash and the feature
        /// id.
        /// </summary>
        private const string AddIn = Main + "/Options_PPAddin";

        /// <summary>
        /// Installs the product (with or without the add-in), then starts the installer again with the action.
        /// </summary>
        private static StandInEngine Installed(LaunchAction action, bool addIn = true)
        {
            var first = HeadlessInstaller.Engine();
            HeadlessInstaller.Run(first, ba =>
            {
                ba.Detect();
                ba.SetPowerPointFeatureEnabled(addIn);
                ba.Install();
                Assert.Equal(0, ba.WaitForApply());
            });
            // The second engine shares the first one's state folder, so its detection finds the
            // product already installed.
            return HeadlessInstaller.Engine(action, first.StateFolder);
        }

        [Fact]
        public void DetectChoosesInstallForAMissingProductAndTheChoiceForAnInstalledOne()
        {
            string missing = null, installed = null, modify = null;
            bool addInKept = true;
            HeadlessInstaller.Run(HeadlessInstaller.Engine(), ba => { ba.Detect(); missing = ba.GetBootstrapperInternalState(); });
            HeadlessInstaller.Run(Installed(LaunchAction.Install, addIn: false), ba =>
            {
                ba.Detect();
                installed = ba.GetBootstrapperInternalState();
                addInKept = ba.IsPowerPointFeatureEnabled();
            });
            HeadlessInstaller.Run(Installed(LaunchAction.Modify), ba => { ba.Detect(); modify = ba.GetBootstrapperInternalState(); });

            Assert.Equal("Install", missing);
            // Launched with Install over an installed product, detection sets the Uninstall state.
            // The add-in choice made at install time (off) is read back rather than reset.
            Assert.Equal("Uninstall", installed);
            Assert.False(addInKept);
            Assert.Equal("Modify", modify);
        }

        [Fact]
        public void InstallPlansAndAppliesTheChosenOptionsAndReportsProgress()
        {
            var engine = HeadlessInstaller.Engine();
            var folder = Path.Combine(Path.GetTempPath(), "CamtasiaInstallTest");
            int status = -1;
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                ba.Detect();
                var options = ba.ViewModel.OptionsVM;
                options.InstallLocation = folder;
                options.CreateDesktopShortcut = false;
                options.StartCamtasia = true;
                options.FeaturesVM.IsPowerPointInstalled = true;
                options.FeaturesVM.ShouldInstallPPTAddin = false;
                // The navigate command moves to the Install panel. Install then plans, and
                // OnPlanComplete starts the apply.
                options.NavigateInstallCommand.Execute(null);
                Assert.Equal(InstallState.Install, ba.ViewModel.CurrentInstallState);

                ba.Install();
                status = ba.WaitForApply();
                // Finishing with StartCamtasia set launches the executable from the chosen folder,
                // which HeadlessInstaller records in Launched instead of running.
                ba.ViewModel.FinishedVM.FinishCommand.Execute(null);
            });

            Assert.Equal(0, status);
            Assert.Equal(PackageState.Present, engine.PackageStates[Main]);
            Assert.Equal(FeatureState.Absent, engine.FeatureStates[AddIn]);
            Assert.Equal(folder, ba.GetInstallDir());
            Assert.False(ba.GetCreateDesktopShortcut());
            // Progress reaches 100 through the execute-progress callbacks feeding ProgressVM.
            Assert.Equal(100, ba.ViewModel.ProgressVM.CurrentProgress);
            Assert.Equal(FinishState.Install, ba.ViewModel.FinishedVM.FinishState);
            Assert.Equal(Path.Combine(folder, "CamtasiaStudio.exe"), ba.Launched);
        }

        [Fact]
        public void RepairAndModifyRunOnTheInstalledProduct()
        {
            var engine = Installed(LaunchAction.Install, addIn: false);
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                ba.Detect();
                // Repair and modify run as two applies in one application run; WaitForApply resets
                // its event between them.
                ba.ViewModel.ChangeVM.RepairCommand.Execute(null);
                Assert.Equal(0, ba.WaitForApply());
                Assert.Equal(FinishState.Repair, ba.ViewModel.FinishedVM.FinishState);
                Assert.Equal(FeatureState.Absent, engine.FeatureStates[AddIn]);

                // Repair left the add-in absent. Modify switches to the Modify panel, and turning
                // the add-in on there makes it Local.
                ba.ViewModel.ChangeVM.NavigateModifyCommand.Execute(null);
                Assert.Equal(InstallState.Modify, ba.ViewModel.CurrentInstallState);
                ba.ViewModel.ModifyVM.FeaturesVM.IsPowerPointInstalled = true;
                ba.ViewModel.ModifyVM.FeaturesVM.ShouldInstallPPTAddin = true;
                ba.ViewModel.ModifyVM.ModifyCommand.Execute(null);
                Assert.Equal(0, ba.WaitForApply());
            });

            Assert.Equal(FeatureState.Local, engine.FeatureStates[AddIn]);
            Assert.Equal(FinishState.Modify, ba.ViewModel.FinishedVM.FinishState);
        }

        [Fact]
        public void StartedAgainToUninstallItWaitsWhileTheEditorRunsAndRemovesOnRetry()
        {
            var engine = Installed(LaunchAction.Uninstall);
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                ba.Detect();
                var uninstall = ba.ViewModel.UninstallVM;
                uninstall.KeepUserData = UserDataState.Delete;
                // Holding the editor's single-instance mutex makes the running check find the
                // editor, so Remove stops at the running panel instead of applying. Disposing the
                // mutex ends the block.
                using (new Mutex(false, ProductSingleInstanceMutexes.EDITOR_INSTANCE_MUTEX))
                {
                    uninstall.RemoveCommand.Execute(null);
                    Assert.Equal(InstallState.CSIsRunning, ba.ViewModel.CurrentInstallState);
                    Assert.Equal(RunningApplication.Editor, ba.ViewModel.CSIsRunningVM.BlockingApplications);
                }

                // Pressing Remove again with the mutex released runs the uninstall.
                uninstall.RemoveCommand.Execute(null);
                Assert.Equal(0, ba.WaitForApply());
            });

            Assert.Equal(PackageState.Absent, engine.PackageStates[Main]);
            Assert.Null(engine.InstalledVersion);
            // UserDataState.Delete reaches the bundle as KeepUserData false.
            Assert.False(ba.GetKeepUserData());
            Assert.Equal(FinishState.Uninstall, ba.ViewModel.FinishedVM.FinishState);
        }

        [Fact]
        public void FilesInUseAreShownByNameAndClosedToContinue()
        {
            var engine = HeadlessInstaller.Engine();
            // The engine reports three entries for the main package. The assertion expects only
            // CamtasiaStudio.exe to reach the list shown in the dialog.
            engine.FilesInUse[Main] = new List<string> { "4242", "CamtasiaStudio.exe", "77" };
            IList<string> shown = null;
            int status = -1;
            HeadlessInstaller.Run(engine, ba =>
            {
                ba.AnswerFilesInUse = filesInUse =>
                {
                    shown = filesInUse.FilesInUse;
                    filesInUse.FilesInUseOption = FilesInUseOption.AutoClose;
                    // AutoClose confirmed with OK answers Result.Ok, and the install goes on to
                    // succeed.
                    filesInUse.OKCommand.Execute(null);
                };
                ba.Detect();
                ba.Install();
                status = ba.WaitForApply();
            });

            Assert.Equal(new[] { "CamtasiaStudio.exe" }, shown);
            Assert.Equal(0, status);
            Assert.Equal(PackageState.Present, engine.PackageStates[Main]);
        }

        [Fact]
        public void CancelDuringApplyStopsAndFinishesAsCancelled()
        {
            var engine = HeadlessInstaller.Engine();
            int status = 0;
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                // Cancel is called from an execute-progress callback in the middle of the apply,
                // and that same callback then sets args.Cancel.
                ba.DuringApply = running => ((ICamtasiaBootstrapperApplication)running).Cancel();
                ba.Detect();
                ba.Install();
                status = ba.WaitForApply();
            });

            // Only the low 16 bits are compared. With 1602 there, OnApplyComplete goes to the
            // Finished panel, and the package never appears in the engine's recorded states.
            Assert.Equal(1602, status & 0xFFFF);
            Assert.False(engine.PackageStates.ContainsKey(Main));
            Assert.Equal(FinishState.Cancel, ba.ViewModel.FinishedVM.FinishState);
            Assert.Equal("Setup canceled", ba.ViewModel.FinishedVM.FinishStateHeader);
        }

        [Fact]
        public void AnEngineErrorIsShownWithItsMessage()
        {
            var engine = HeadlessInstaller.Engine();
            // A failing result for the main package makes the apply return that same value and
            // OnError fill the error panel. The status is negative and its low 16 bits are not
            // 1602, so the panel stays on ErrorMessage.
            engine.PackageResults[Main] = unchecked((int)0x80070643);
            int status = 0;
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                ba.Detect();
                ba.Install();
                status = ba.WaitForApply();
            });

            Assert.Equal(unchecked((int)0x80070643), status);
            Assert.Equal(InstallState.ErrorMessage, ba.ViewModel.CurrentInstallState);
            // The error text comes from the resource format applied to the engine's error code,
            // and the message from ErrorMessageRetriever.
            Assert.Equal("Error 1603", ba.ViewModel.ErrorMessageVM.ErrorCode);
            Assert.StartsWith("Error 1603:", ba.ViewModel.ErrorMessageVM.ErrorMessage);
        }

        [Fact]
        public void FinishAfterARestartRequiredRestartsWhenTheUserAgrees()
        {
            var engine = HeadlessInstaller.Engine();
            // This package result still lets the apply return 0 but leaves a restart required, as
            // the assertions below show.
            engine.PackageResults[Main] = 3010;
            var ba = HeadlessInstaller.Run(engine, ba =>
            {
                ba.RestartNow = true;
                ba.Detect();
                ba.Install();
                Assert.Equal(0, ba.WaitForApply());
                ba.ViewModel.FinishedVM.FinishCommand.Execute(null);
            });

            // With RestartNow true, Finish answers the restart dialog yes, nothing is launched,
            // and the shutdown action recorded is Restart.
            Assert.True(ba.RequiresRestart());
            Assert.Null(ba.Launched);
            Assert.Equal(BOOTSTRAPPER_SHUTDOWN_ACTION.Restart, ba.ShutdownAction);
        }
    }
}
