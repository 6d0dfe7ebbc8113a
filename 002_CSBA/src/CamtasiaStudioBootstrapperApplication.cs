/*
 * Runs a WiX Burn bootstrapper front end that installs, modifies, repairs or removes one MSI
 * product. Run reads command-line variables, takes a machine-wide named mutex so that only one
 * instance proceeds, starts detection and waits for it, picks the UI culture, and then pumps the
 * WPF dispatcher. During detection, engine callbacks record related versions and feature states
 * and write TSC_BOOTSTRAPPER_INTERNAL_STATE; OnDetectComplete runs the launch checks and either
 * plans at once (quiet mode) or switches the window to a panel whose buttons call Install, Modify,
 * Repair or Uninstall. A finished plan leads to Apply, and apply and cache callbacks drive the
 * progress, error and finished panels. Engine string variables hold the shared settings, and
 * window changes are posted to the window's Dispatcher rather than made directly inside the
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using CSBA.DataTypes;
using CSBA.Helpers;
using CSBA.Interfaces;
using CSBA.Localization;
using CSBA.Properties;
using CSBA.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using NeverTranslateNS;
using Engine = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;

namespace CSBA
{
    /// <summary>
    /// Besides the Burn callbacks, the class exposes the engine-variable getters and setters and
    /// the Install/Modify/Repair/Uninstall/Cancel actions through which the window and language
    /// selector drive the install.
    /// </summary>
    public class CamtasiaStudioBootstrapperApplication : BootstrapperApplication, CSBA.Interfaces.ICamtasiaBootstrapperApplication, CSBA.Interfaces.IInstallLanguageProperty
    {
        /// <summary>
        /// Win32 codes compared against the low 16 bits of engine statuses; in decimal the values
        /// are 0, 2, 1602, 1603, 1641, 3010 and 5100.
        /// </summary>
        public enum ErrorCode
        {
            ERROR_SUCCESS = 0x0,
            ERROR_FILE_NOT_FOUND = 0x2,
            ERROR_INSTALL_USEREXIT = 0x642,
            ERROR_INSTALL_FAILURE = 0x643,
            ERROR_SUCCESS_REBOOT_INITIATED = 0x669,
            ERROR_SUCCESS_REBOOT_REQUIRED = 0xBC2,
            ERROR_SYSTEM_REQUIREMENTS = 0x13EC
        };

        /// <summary>
        /// Passed to Engine.Quit when Run finishes: the HRESULT from OnApplyComplete, 1 when
        /// another instance holds the mutex, or 0 by default.
        /// </summary>
        public int ExitCode { get; set; }

        /// <summary>
        /// Set from the apply result; RequiresRestart reports this flag to the window.
        /// </summary>
        public bool IsRestartRequired { get; set; }

        /// <summary>
        /// Set by the window through SetShouldRestartOnExit; OnShutdown turns it into a restart
        /// request to the engine.
        /// </summary>
        public bool RestartOnExit { get; set; }

        /// <summary>
        /// The TSC_LANG value taken straight from the command line; it is null when no usable
        /// TSC_LANG=value argument was given.
        /// </summary>
        public string CommandLineLang { get; set; }

        private InstallerMainWindow _window;

        /// <summary>
        /// Blocks the thread that runs Run between Engine.Detect and OnDetectComplete, so that
        /// culture setup and the dispatcher loop start only after the detect-phase variables exist.
        /// </summary>
        private readonly ManualResetEventSlim _engineDetectResetEvent = new ManualResetEventSlim(false);

        /// <summary>
        /// Becomes true once the RegInfo.ini feature of the main package is reported as installed
        /// locally, and is never reset; later feature reports are read only after that.
        /// </summary>
        private bool _detectedCSFeatureInstalled;
        /// <summary>
        /// Versions of an already installed related bundle and of the main MSI;
        /// VerifyExistingVersion prefers the bundle version when both are known.
        /// </summary>
        private System.Version _detectedRelatedBundle = null;
        private System.Version _detectedRelatedMSI = null;
        /// <summary>
        /// Sticky flag: any related bundle or main MSI reported as a downgrade sets it, and
        /// VerifyDowngrade acts on it for the Install action only.
        /// </summary>
        private bool _isDowngrade;

        /// <summary>
        /// True for every display mode other than Display.Full; in that case the window is never
        /// shown and failed checks quit with code 1 instead of showing a panel.
        /// </summary>
        private bool _isQuietInstall;
        /// <summary>
        /// Last overall percentage seen by OnExecuteProgress, used only to skip posting a window
        /// update when the value has not changed.
        /// </summary>
        private int _currentProgress;

        private BootstrapperApplicationData _bootstrapperApplicationData;
        /// <summary>
        /// The standard E_ABORT HRESULT; OnApplyComplete treats it, like a 1602 user exit, as a
        /// cancel rather than an error.
        /// </summary>
        public const int E_ABORT = unchecked((int)0x80004004);

        /// <summary>
        /// Entry point that Burn calls. Setup failures quit with 1603 before any window exists;
        /// otherwise a mutex named after the MSI product code decides whether this process runs the
        /// installer or reports that another install is in progress.
        /// </summary>
        protected override void Run()
        {
            try
            {
                // Must run first, because it copies command-line variables into the engine before
                // detection, culture selection and the data loader read them.
                PassCommandLineArgs();
                _isQuietInstall = Command.Display != Display.Full;
                _bootstrapperApplicationData = CSBA.Helpers.BootstrapperApplicationDataLoader.Load();
            }
            catch (Exception e)
            {
                // This box appears even in quiet mode, because _isQuietInstall may not have been
                // set yet when the exception is thrown.
                MessageBox.Show(e.ToString());
                ExitCode = (int)ErrorCode.ERROR_INSTALL_FAILURE;
                Engine.Quit(ExitCode);
                return;
            }

            // This runs only when the try block above succeeded, so the data is loaded here.
            var msiProductCode = _bootstrapperApplicationData.GetMSIProductCode();
            // The Global\ prefix places the mutex in the machine-wide namespace, so installers
            // started in other sessions see the same object.
            var eventHandle = NeverTranslateClass.NeverTranslate($"Global\\{msiProductCode}");

            var createdNew = false;
            try
            {
                // Gives the Everyone group full control of the mutex, so that processes run by
                // other users can open it and learn that it already exists instead of failing on
                // access.
                var allowEveryoneRule = new MutexAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    MutexRights.FullControl,
                    AccessControlType.Allow);
                var securitySettings = new MutexSecurity();
                securitySettings.AddAccessRule(allowEveryoneRule);

                // initiallyOwned is true, and createdNew is true only when this process made the
                // mutex; the using block releases the handle only after RunSingleInstance, and
                // with it the whole dispatcher loop, has returned.
                using (new Mutex(true, eventHandle, out createdNew, securitySettings))
                {
                    if (createdNew)
                    {
                        RunSingleInstance();
                    }
                    else
                    {
                        Engine.Log(LogLevel.Error,
                            NeverTranslateClass.NeverTranslate("There is already an installation in progress, not installing the application."));

                        if (!_isQuietInstall)
                        {
                            MessageBox.Show(string.Format(Resources.InstallAlreadyInProgress, "Camtasia 2019"), "ObsaDex Camtasia 2019");
                        }

                        // The second instance does no work and ends with exit code 1 through the
                        // Engine.Quit call after the try block.
                        ExitCode = 1;
                    }
                }
            }
            catch (Exception e)
            {
                Engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate($"Exception occurred: {e.Message}"));
                // When the mutex step throws before this process became the creator, the install
                // goes ahead without the lock; createdNew is set first so the same branch cannot
                // be taken twice.
                if (!createdNew)
                {
                    Engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate("Exception occurred but since install did not occur, just to be safe, we will actually launch the setup"));
                    createdNew = true;
                    RunSingleInstance();
                }
            }

            // Reached after the dispatcher loop ends or the mutex check fails; ExitCode holds
            // whatever status the callbacks recorded.
            Engine.Quit(ExitCode);
        }

        /// <summary>
        /// The window is built before Detect because detect callbacks post to its Dispatcher and
        /// read its view model. Detection runs while this thread waits, and the thread then becomes
        /// the UI thread through Dispatcher.Run.
        /// </summary>
        private void RunSingleInstance()
        {
            _window = new InstallerMainWindow(this);
            Engine.Detect();
            _engineDetectResetEvent.Wait();
            // After Dispose the event cannot be waited on or set again, so this flow assumes a
            // single detect pass.
            _engineDetectResetEvent.Dispose();
            // Runs after detection, so TSC_LANG already holds any value set on the command line or
            // stored by the bundle.
            SetApplicationCulture();

            if (!_isQuietInstall)
            {
                _window.Show();
            }

            // Blocks until the dispatcher is shut down; every BeginInvoke posted by the engine
            // callbacks is run by this loop.
            Dispatcher.Run();
        }

        /// <summary>
        /// An edition language from EditionConstants wins outright. Otherwise the command-line
        /// language and the TSC_LANG variable are combined by ApplicationCultureDecider, and the
        /// result is resolved to a supported CultureInfo.
        /// </summary>
        private void SetApplicationCulture()
        {
            var languageToInstall = EditionConstantsCS.EditionConstants.EditionLanguage;
            // True when the edition defines a fixed language, in which case TSC_LANG is never read
            // and the selector is never shown.
            var isUsingDefaultLang = languageToInstall != null;
            string tscLang = null;

            if (!isUsingDefaultLang)
            {
                tscLang = this.GetString("TSC_LANG");
                var targetCultureCode = ApplicationCultureDecider.GetInitializedLanguageCode(CommandLineLang, tscLang);
                languageToInstall = ResolveDefaultLanguage(targetCultureCode);
            }


            var viewService = new ViewModel.BootstrapperViewService();
            // The selector appears only with a full UI, no edition language and a blank TSC_LANG;
            // in every other case the chosen language is applied without asking.
            if (!isUsingDefaultLang && string.IsNullOrWhiteSpace(tscLang) && !_isQuietInstall)
            {
                ShowLanguageSelector(viewService, languageToInstall);
            }
            else
            {
                // SetInstallLanguageIfNecessary decides from tscLang whether the callback runs,
                // and the callback writes the culture's three-letter Windows name into TSC_LANG.
                ApplicationCultureDecider.SetInstallLanguageIfNecessary(tscLang, () => SetInstallLanguage(languageToInstall));
                viewService.ChangeCulture(languageToInstall);
            }
        }

        /// <summary>
        /// When SelectLanguage returns false, the installer quits with exit code 0.
        /// </summary>
        private void ShowLanguageSelector(IBootstrapperViewService viewService, System.Globalization.CultureInfo preSelectedLanguage)
        {
            var selector = new LanguageSelector(viewService, this, preSelectedLanguage);
            if (!selector.SelectLanguage())
            {
                Engine.Quit((int)ErrorCode.ERROR_SUCCESS);
            }
        }

        /// <summary>
        /// Switches the window to the progress panel and lets the window's CheckForCancelMessage
        /// set the result that the engine sees.
        /// </summary>
        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(delegate
                {
                    this._window.ViewModel.CurrentInstallState = InstallState.Progress;
                    this._window.SetupProgressPanelState();
                }));

            args.Result = this._window.CheckForCancelMessage(args.Result);

            base.OnApplyBegin(args);
        }

        /// <summary>
        /// Only for a fresh install: the prerequisite package and the main package each select
        /// their own progress-panel state, and the prerequisite also starts the timer-driven
        /// progress.
        /// </summary>
        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
            if (GetBootstrapperInternalState().Equals("Install", StringComparison.Ordinal))
            {
                this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(delegate
                {
                    if (args.PackageId.Equals("NetFx46Redist", StringComparison.Ordinal))
                    {
                        this._window.ViewModel.ProgressVM.ProgressState = CSBA.ViewModel.ProgressState.InstallDotNet;
                        this._window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();

                    }

                    if (args.PackageId.Equals("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
                    {
                        this._window.ViewModel.ProgressVM.ProgressState = CSBA.ViewModel.ProgressState.InstallCamtasia;
                    }
            }));
            }
        }

        /// <summary>
        /// For the NetFx46Redist package during install, modify or repair, a successful or
        /// reboot-pending result is recorded in FORCE_DOTNET_ALREADY_INSTALLED; any other result
        /// fills the error panel unless an error is already on display.
        /// </summary>
        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            var internalState = GetBootstrapperInternalState();
            if (internalState.Equals("Install", StringComparison.Ordinal) || internalState.Equals("Modify", StringComparison.Ordinal) || internalState.Equals("Repair", StringComparison.Ordinal))
            {
                if (args.PackageId.Equals("NetFx46Redist", StringComparison.Ordinal))
                {
                    // Status is an HRESULT; for example 0x80070BC2 gives 0xBC2, which is 3010 and
                    // counts as success with a pending reboot.
                    var exitCode = HRESULT_CODE(args.Status);

                    if (exitCode == (int)ErrorCode.ERROR_SUCCESS || exitCode == (int)ErrorCode.ERROR_SUCCESS_REBOOT_INITIATED || exitCode == (int)ErrorCode.ERROR_SUCCESS_REBOOT_REQUIRED)
                    {
                        SetString("FORCE_DOTNET_ALREADY_INSTALLED", NeverTranslateClass.NeverTranslate("1"));
                    }
                    else
                    {
                        this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                            new ThreadStart(delegate
                            {
                                if (!this._window.HasError)
                                {
                                    this._window.ViewModel.ErrorMessageVM.ErrorCode =
                                        string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, exitCode);
                                    this._window.ViewModel.ErrorMessageVM.ErrorMessage =
                                        string.Format(Resources.ErrorMessageDialog_DotNetInstallFailed,
                                            GetDotNetDisplayName(),
                                            RedirectHelper.FormRedirectUri("netinstallfailure"));
                                    this._window.HasError = true;
                                    this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                                }
                            }));
                    }
                }
            }
            base.OnExecutePackageComplete(args);
        }

        /// <summary>
        /// Keeps the low 16 bits, which hold the Win32 code of an HRESULT: 0x80070642 &amp; 0xFFFF
        /// = 0x642, which is 1602 (user exit).
        /// </summary>
        private int HRESULT_CODE(int hresult) => (hresult & 0xFFFF);

        /// <summary>
        /// Records the final status and restart need. In quiet mode the engine is told to quit at
        /// once; otherwise the window shows the finished panel for a success or a cancel, or the
        /// error panel for any other failure.
        /// </summary>
        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            ExitCode = args.Status;
            IsRestartRequired = args.Restart == ApplyRestart.RestartRequired;
            if (!_isQuietInstall)
            {
                // A non-negative HRESULT means success; the finished panel is shown only when no
                // earlier error panel has been set.
                if (ExitCode >= 0)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new ThreadStart(delegate
                    {
                        if (!_window.HasError)
                        {
                            _window.CloseCancelWindow();
                            this._window.ViewModel.CurrentInstallState = InstallState.Finished;
                            this._window.SetupFinishedPanelState();
                        }
                    }));
                }
                else if (ExitCode == E_ABORT || HRESULT_CODE(ExitCode) == (int)ErrorCode.ERROR_INSTALL_USEREXIT)
                {
                    // Covers E_ABORT and any status whose low word is 1602; the internal state
                    // becomes Cancel before the finished panel is shown.
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new ThreadStart(delegate
                    {
                        this.SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Cancel");
                        _window.CloseCancelWindow();
                        this._window.ViewModel.CurrentInstallState = InstallState.Finished;
                        this._window.SetupFinishedPanelState();
                    }));
                }
                else
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new ThreadStart(delegate
                    {
                        if (!_window.HasError)
                        {
                            // Win32Exception looks up the system message for the low word, for
                            // example 0x80070643 gives the text for 1603.
                            var exceptionMessage = new System.ComponentModel.Win32Exception(HRESULT_CODE(ExitCode)).Message;
                            if (string.IsNullOrEmpty(exceptionMessage))
                            {
                                this._window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                                this._window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_GeneralError, "Camtasia 2019");
                                // When the system gives no message, the bundle log path from
                                // WixBundleLog is shown, or an empty string when that variable
                                // does not exist.
                                this._window.ViewModel.ErrorMessageVM.LogFile = this.Engine.StringVariables.Contains("WixBundleLog") ?
                                    this.Engine.StringVariables["WixBundleLog"] :
                                    string.Empty;

                            }
                            else
                            {
                                this._window.ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, HRESULT_CODE(ExitCode));
                                this._window.ViewModel.ErrorMessageVM.ErrorMessage = exceptionMessage;
                            }
                            this._window.HasError = true;
                            this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }
                    }));
                }
            }
            else
            {
                Engine.Quit(ExitCode);
            }
            // Called on each apply completion in both quiet and UI modes, before the base handler.
            Dispatcher.ExitAllFrames();
            base.OnApplyComplete(args);
        }

        /// <summary>
        /// The last related bundle reported wins the version field, but the downgrade flag, once
        /// set, stays set.
        /// </summary>
        protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
        {
            _detectedRelatedBundle = args.Version;
            if (args.Operation == RelatedOperation.Downgrade)
            {
                _isDowngrade = true;
            }
        }

        /// <summary>
        /// Only related MSI packages whose id starts with the main package prefix count; other
        /// related MSIs are ignored.
        /// </summary>
        protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            _detectedRelatedMSI = args.Version;
            if (args.Operation == RelatedOperation.Downgrade)
            {
                _isDowngrade = true;
            }
        }

        /// <summary>
        /// Detect-time feature scan of the main package: once RegInfo.ini is seen as local, an
        /// absent Options_PPAddin feature sets TSC_FEATURE_POWER_POINT_ADD_IN to "0", so a later
        /// Modify plan keeps the add-in absent.
        /// </summary>
        protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
            if (args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                // This single-statement if has no braces; only the flag assignment depends on the
                // condition.
                if (args.FeatureId == "RegInfo.ini" &&
                    args.State == FeatureState.Local)
                    _detectedCSFeatureInstalled = true;

                if (_detectedCSFeatureInstalled)
                {
                    switch (args.FeatureId)
                    {
                        case "Options_PPAddin":
                            if (args.State == FeatureState.Absent)
                                SetString("TSC_FEATURE_POWER_POINT_ADD_IN", NeverTranslateClass.NeverTranslate("0"));

                            break;
                    }
                }
            }

            base.OnDetectMsiFeature(args);
        }

        /// <summary>
        /// Writes TSC_BOOTSTRAPPER_INTERNAL_STATE from the main package's detect state;
        /// OnDetectComplete and most later callbacks branch on this value.
        /// </summary>
        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            // Present or Obsolete both count as installed; the state then follows the launch
            // action, and actions not listed leave the variable unchanged.
            if (PackageState.Present.Equals(args.State) || PackageState.Obsolete.Equals(args.State))
            {
                switch (Command.Action)
                {
                    case LaunchAction.Modify:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Modify");
                        break;

                    case LaunchAction.Repair:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Repair");
                        break;

                    // With the product already installed, both Uninstall and Install actions map
                    // to Uninstall; OnDetectComplete then shows the Uninstall panel for the
                    // Uninstall action and the Layout panel otherwise.
                    case LaunchAction.Uninstall:
                    case LaunchAction.Install:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Uninstall");
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Any other package state, such as Absent, means a fresh install.
                SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Install");
            }
        }

        /// <summary>
        /// Ends detection: fills the feature flags for a fresh install, releases Run's thread,
        /// posts the view-model initialization, runs the four checks in order and then chooses the
        /// starting panel or, in quiet mode, plans the action.
        /// </summary>
        protected override void OnDetectComplete(DetectCompleteEventArgs args)
        {
            if (string.CompareOrdinal(GetBootstrapperInternalState(), "Install") == 0)
            {
                PropagateCommandLineFeatureSwitchesToFeatureProperties();
            }
            // Set before the checks so that Run's thread can reach Dispatcher.Run;
            // VerifyBlockingApplications below uses Dispatcher.Invoke, which blocks until that
            // loop processes the call.
            _engineDetectResetEvent.Set();
            InitializeUIBasedOnProperties();

            // Each check that fails has already shown an error panel or quit the engine, so
            // detection just stops here.
            if (!VerifyLaunchConditions())
                return;

            if (!VerifyExistingVersion())
                return;

            if (!VerifyDowngrade())
                return;

            if (!VerifyBlockingApplications())
                return;

            // The state is read again here, after the checks, rather than reusing the value read
            // at the top.
            if (string.CompareOrdinal(GetBootstrapperInternalState(), "Install") == 0)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(() => { _window.ViewModel.CurrentInstallState = InstallState.Install; }));
                }
                else
                {
                    Install();
                }
            }
            else if (string.CompareOrdinal(GetBootstrapperInternalState(), "Uninstall") == 0)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(() =>
                        {
                            _window.ViewModel.CurrentInstallState = (Command.Action == LaunchAction.Uninstall)
                                ? InstallState.Uninstall
                                : InstallState.Layout;
                        }));
                }
                else
                {
                    // In quiet mode an Install action on an installed product ends with exit code
                    // 0 and makes no changes.
                    if (Command.Action == LaunchAction.Uninstall)
                        Uninstall();
                    else
                        Exit(0);
                }
            }
            else if (string.CompareOrdinal(GetBootstrapperInternalState(), "Modify") == 0)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(() => { _window.ViewModel.CurrentInstallState = InstallState.Change; }));
                }
                else
                {
                    Modify();
                }
            }
            else if (string.CompareOrdinal(GetBootstrapperInternalState(), "Repair") == 0)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(() => { _window.ViewModel.CurrentInstallState = InstallState.Change; }));
                }
                else
                {
                    Repair();
                }
            }
        }

        /// <summary>
        /// Shows engine errors. Only OKCancel, YesNoCancel and YesNo hints with a full UI get a
        /// modal box whose answer goes back to the engine; every other hint fills the error panel,
        /// while the engine receives the unchanged result.
        /// </summary>
        protected override void OnError(ErrorEventArgs args)
        {
            // The low four bits of UIHint carry the button set; for example 0x14 & 0xF = 4 maps to
            // YesNo. Values such as 2 or 5 fall through to the OK default.
            var buttons = (MessageBoxButton)(args.UIHint & 0xF);
            var msgBoxButtonType = MessageBoxButton.OK;

            switch (buttons)
            {
                case MessageBoxButton.OKCancel:
                    msgBoxButtonType = MessageBoxButton.OKCancel;
                    break;
                case MessageBoxButton.YesNoCancel:
                    msgBoxButtonType = MessageBoxButton.YesNoCancel;
                    break;
                case MessageBoxButton.YesNo:
                    msgBoxButtonType = MessageBoxButton.YesNo;
                    break;

                default:
                    break;
            }

            var retriever = new ErrorMessageRetriever();
            var message = retriever.GetErrorMessageForErrorCode(args.ErrorCode, args.Data);
            // buttons equals msgBoxButtonType only when the switch matched one of its three cases,
            // so an unmatched hint such as 2 takes the panel branch.
            if ((buttons == msgBoxButtonType) && (msgBoxButtonType != MessageBoxButton.OK) && !_isQuietInstall)
            {
                var result = MessageBoxResult.None;
                // Invoke, not BeginInvoke, because the engine needs the user's answer before this
                // callback returns.
                this._window.Dispatcher.Invoke(new ThreadStart(() => { result = MessageBox.Show(_window, message, "ObsaDex Camtasia 2019", msgBoxButtonType, MessageBoxImage.Error); }));
                // The cast relies on MessageBoxResult and the engine's Result enum sharing the
                // Win32 dialog IDs, such as OK 1, Cancel 2, Yes 6 and No 7.
                args.Result = (Result)result;
            }
            else
            {
                // This branch does not check HasError, so an engine error replaces any error
                // message already on the panel.
                this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                {
                    this._window.HasError = true;
                    this._window.ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, args.ErrorCode);
                    this._window.ViewModel.ErrorMessageVM.ErrorMessage = message;
                    this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                }));
            }

            base.OnError(args);
        }

        /// <summary>
        /// Posts a window update only when the overall percentage changes and no error is showing;
        /// the window's CheckForCancelMessage then sets the result returned to the engine.
        /// </summary>
        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            if (!this._window.HasError)
            {
                if (args.OverallPercentage != _currentProgress)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        this._window.ViewModel.CurrentInstallState = InstallState.Progress;
                        this._window.IsWorking = true;
                        this._window.ViewModel.ProgressVM.ExecuteProgressChanged(args.OverallPercentage);
                    }));
                }
            }
            // Updated even while an error is showing, so the comparison always uses the latest
            // engine value.
            _currentProgress = args.OverallPercentage;
            args.Result = this._window.CheckForCancelMessage(args.Result);

            base.OnExecuteProgress(args);
        }

        /// <summary>
        /// Asks how to handle files that are in use. Quiet mode always answers Ok; otherwise a
        /// modal dialog is shown synchronously, because the engine reads args.Result once this
        /// method returns.
        /// </summary>
        protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
            if (this._isQuietInstall)
            {
                args.Result = Result.Ok;
            }
            else
            {
                this._window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    var dialog = new FilesInUseWindow(this, args.Files);
                    var result = dialog.ShowDialog();
                    if (result == true)
                    {
                        // A confirmed dialog gives Ok or Ignore from the chosen option; closing or
                        // cancelling the dialog gives Cancel.
                        args.Result = dialog.FilesInUseOptionSelected == FilesInUseWindow.FilesInUseOption.Ok ? Result.Ok : Result.Ignore;
                    }
                    else
                    {
                        args.Result = Result.Cancel;
                    }
                }));
            }
        }

        /// <summary>
        /// A repair request for the NetFx46Redist package is changed to None, so repair skips that
        /// package.
        /// </summary>
        protected override void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
            if (args.State == RequestState.Repair && args.PackageId.Equals("NetFx46Redist", StringComparison.Ordinal))
            {
                args.State = RequestState.None;
            }
        }

        /// <summary>
        /// Every Install/Modify/Repair/Uninstall call ends here after planning: success goes
        /// straight into Apply, and a failed plan quits with code 0.
        /// </summary>
        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            if (args.Status >= 0)
            {
                this._window.IsWorking = true;
                // IntPtr.Zero is passed in place of a parent window handle.
                this.Engine.Apply(IntPtr.Zero);
            }
            else
            {
                Engine.Quit((int)ErrorCode.ERROR_SUCCESS);
            }
            base.OnPlanComplete(args);
        }

        /// <summary>
        /// During Install or Modify, every main-package feature is requested as local; the only
        /// exception is Options_PPAddin, which is planned absent when
        /// TSC_FEATURE_POWER_POINT_ADD_IN is "0".
        /// </summary>
        protected override void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            if (args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                var internalState = GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE");
                if (string.Compare(internalState, "Install") == 0 || string.Compare(internalState, "Modify") == 0)
                {
                    args.State = FeatureState.Local;
                    switch (args.FeatureId)
                    {
                        case "Options_PPAddin":
                            // When the variable is missing, GetString returns null, and comparing
                            // null with "0" is non-zero, so the add-in stays local.
                            if (string.Compare(
                                    GetString(
                                        "TSC_FEATURE_POWER_POINT_ADD_IN"), NeverTranslateClass.NeverTranslate("0")) == 0)
                                args.State = FeatureState.Absent;
                            break;
                    }
                }
            }
            base.OnPlanMsiFeature(args);
        }

        /// <summary>
        /// Gives the window's cancel check a say on every general progress tick.
        /// </summary>
        protected override void OnProgress(ProgressEventArgs args)
        {
            args.Result = _window.CheckForCancelMessage(args.Result);
            base.OnProgress(args);
        }

        /// <summary>
        /// Payloads whose id starts with NetFx46Redist are marked for download; that choice is
        /// passed into CheckForCancelMessage, and its return value is what the engine receives.
        /// </summary>
        protected override void OnResolveSource(ResolveSourceEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.PayloadId) &&
                args.PayloadId.StartsWith("NetFx46Redist", StringComparison.Ordinal))
            {
                args.Result = Result.Download;
            }

            args.Result = _window.CheckForCancelMessage(args.Result);
            base.OnResolveSource(args);
        }

        /// <summary>
        /// For a fresh install, copying the NetFx46Redist package into the cache switches the
        /// window to the download progress state; the result is then set by the cancel check.
        /// </summary>
        protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
        {
            if (GetBootstrapperInternalState().Equals("Install", StringComparison.Ordinal))
            {
                this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(delegate
                {
                    if (args.PackageOrContainerId.Equals("NetFx46Redist", StringComparison.Ordinal) &&
                        args.Operation == CacheOperation.Copy)
                    {
                        this._window.ViewModel.ProgressVM.ProgressState = CSBA.ViewModel.ProgressState.DownloadDotNet;
                        this._window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();
                    }
                }));
            }
            args.Result = _window.CheckForCancelMessage(args.Result);
        }

        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            args.Result = _window.CheckForCancelMessage(args.Result);
        }

        protected override void OnCacheAcquireComplete(CacheAcquireCompleteEventArgs args)
        {
            // Statuses of 0, or with a low word of 1602 (user exit), are not treated as failures;
            // any other failure for the NetFx46Redist package shows the download-failed message,
            // provided no error panel is already up.
            if (args.Status != (int)ErrorCode.ERROR_SUCCESS && HRESULT_CODE(args.Status) != (int)ErrorCode.ERROR_INSTALL_USEREXIT)
            {
                if (args.PackageOrContainerId.Equals("NetFx46Redist", StringComparison.Ordinal))
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        if (!this._window.HasError)
                        {
                            this._window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_DotNetDownloadFailed, GetDotNetDisplayName());
                            this._window.HasError = true;
                            this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }
                    }));
                }
            }
            args.Result = _window.CheckForCancelMessage(args.Result);
        }

        /// <summary>
        /// A missing file (low word 2) while the bundle's original source path no longer exists on
        /// disk is shown as the dedicated missing-source error.
        /// </summary>
        protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
            var originalSource = this.Engine.StringVariables.Contains(NeverTranslateClass.NeverTranslate("WixBundleOriginalSource")) ?
                this.Engine.StringVariables[NeverTranslateClass.NeverTranslate("WixBundleOriginalSource")] :
                string.Empty;

            if (HRESULT_CODE(args.Status) == (int)ErrorCode.ERROR_FILE_NOT_FOUND && !string.IsNullOrEmpty(originalSource) && !File.Exists(originalSource))
            {
                this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                {
                    if (!this._window.HasError)
                    {
                        this._window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                        this._window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_OriginalSourceMissing, originalSource);
                        this._window.HasError = true;
                        this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                    }
                }));
            }
            args.Result = _window.CheckForCancelMessage(args.Result);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            Engine.Quit((int)ErrorCode.ERROR_SUCCESS);
        }

        /// <summary>
        /// When the window asked for a restart on exit, the engine is told to restart; otherwise
        /// its own result is kept.
        /// </summary>
        protected override void OnShutdown(ShutdownEventArgs args)
        {
            args.Result = RestartOnExit ? Result.Restart : args.Result;
            base.OnShutdown(args);
        }

        /// <summary>
        /// Returns null when the engine is missing or has no variable of that name; callers compare
        /// the result against "1" or "0", so a missing variable is handled in each caller.
        /// </summary>
        public string GetString(string stringName)
        {
            if (this.Engine != null && this.Engine.StringVariables.Contains(stringName))
            {
                return this.Engine.StringVariables[stringName];
            }

            return null;
        }

        /// <summary>
        /// With no engine, the write is dropped silently.
        /// </summary>
        public void SetString(string stringName, string value)
        {
            if (this.Engine != null)
            {
                this.Engine.StringVariables[stringName] = value;
            }
        }

        /// <summary>
        /// Repair, Uninstall, Modify and Install only start planning; the engine then raises the
        /// plan callbacks and OnPlanComplete, which starts Apply.
        /// </summary>
        public void Repair()
        {
            if (this.Engine != null)
            {
                this.Engine.Plan(LaunchAction.Repair);
            }
        }

        public void Uninstall()
        {
            if (this.Engine != null)
            {
                this.Engine.Plan(LaunchAction.Uninstall);
            }
        }

        public void Modify()
        {
            if (this.Engine != null)
            {
                this.Engine.Plan(LaunchAction.Modify);
            }
        }

        public void Install()
        {
            if (this.Engine != null)
            {
                this.Engine.Plan(LaunchAction.Install);
            }
        }

        /// <summary>
        /// Returns whatever the window's cancel prompt returns.
        /// </summary>
        public bool Cancel()
        {
            return this._window.ShowCancelWindow();
        }

        /// <summary>
        /// Detects the blocking applications on the calling thread, stores the result in the view
        /// model, and returns true when any were found; in that case it also posts the switch to
        /// the panel that reports running applications.
        /// </summary>
        public bool CheckCamtasiaRunning()
        {
            this._window.ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();
            if (this._window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None)
            {
                this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(() => {
                    this._window.ViewModel.CurrentInstallState = InstallState.CSIsRunning;
                }));
            }

            return this._window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None;
        }

        public void Exit(int exitCode)
        {
            if (Engine != null)
            {
                Engine.Quit(exitCode);
            }
        }

        /// <summary>
        /// Returns the engine's ProgramFiles6432Folder variable as it stands.
        /// </summary>
        public string DesiredProgramFilesPath()
        {
            return GetString("ProgramFiles6432Folder");
        }

        /// <summary>
        /// The size comes from the bootstrapper data loaded in Run, so this must not be called
        /// before that load has succeeded.
        /// </summary>
        public void GetInstallationSize(ref long lInstallSize)
        {
            lInstallSize = _bootstrapperApplicationData.GetInstallationSize();
        }

        /// <summary>
        /// Defaults to enabled: only an exact "0" disables the add-in, and a missing variable
        /// counts as enabled.
        /// </summary>
        public bool IsPowerPointFeatureEnabled()
        {
            return string.Compare(
                GetString("TSC_FEATURE_POWER_POINT_ADD_IN"),
                NeverTranslateClass.NeverTranslate("0")) != 0;
        }

        public void SetPowerPointFeatureEnabled(bool enabled)
        {
            SetString("TSC_FEATURE_POWER_POINT_ADD_IN",
                enabled ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        /// <summary>
        /// A blank code falls back to the local machine's culture; otherwise the three-letter
        /// Windows language name is resolved against the supported languages.
        /// </summary>
        private System.Globalization.CultureInfo ResolveDefaultLanguage(string userEnteredLanguage)
        {
            var languageProvider = new DefaultLanguageProvider(new SupportedLanguageProvider());
            if (string.IsNullOrEmpty(userEnteredLanguage))
            {
                return languageProvider.ResolveFromLocalMachine(new CultureInfoWrapper());
            }
            return languageProvider.ResolveFromThreeLetterWindowsLanguageName(userEnteredLanguage);
        }

        /// <summary>
        /// Stores the three-letter Windows name, such as the format the resolver above reads back.
        /// </summary>
        public void SetInstallLanguage(System.Globalization.CultureInfo language)
        {
            this.SetString("TSC_LANG",
                language.ThreeLetterWindowsLanguageName);
        }

        /// <summary>
        /// FormatString expands engine variable references inside INSTALLDIR before the path is
        /// returned.
        /// </summary>
        public string GetInstallDir()
        {
            return Engine.FormatString(GetString("INSTALLDIR"));
        }
        public void SetInstallDir(string installLocation)
        {
            SetString("INSTALLDIR", installLocation);
        }

        /// <summary>
        /// These shortcut, start and library getters are true only for an exact "1", so a missing
        /// variable reads as false.
        /// </summary>
        public bool GetCreateDesktopShortcut()
        {
            return GetString("TSC_DESKTOP_LINK") == NeverTranslateClass.NeverTranslate("1");
        }
        public void SetCreateDesktopShortcut(bool createDesktopShortcut)
        {
            SetString("TSC_DESKTOP_LINK", createDesktopShortcut ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        public bool GetStartCamtasia()
        {
            return GetString("TSC_START_NOW") == NeverTranslateClass.NeverTranslate("1");
        }
        public void SetStartCamtasia(bool startCamtasia)
        {
            SetString("TSC_START_NOW", startCamtasia ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        public bool GetInstallLibrary()
        {
            return GetString("TSC_INST_MEDIA_LIBRARY") == NeverTranslateClass.NeverTranslate("1");
        }

        public void SetInstallLibrary(bool installLibrary)
        {
            SetString("TSC_INST_MEDIA_LIBRARY", installLibrary ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        /// <summary>
        /// Unlike the getters above, this reads true unless the value is exactly "0", so a missing
        /// variable keeps user data.
        /// </summary>
        public bool GetKeepUserData()
        {
            return GetString("TSC_KEEP_USER_DATA") != NeverTranslateClass.NeverTranslate("0");
        }

        public void SetKeepUserData(bool keepUserData)
        {
            SetString("TSC_KEEP_USER_DATA", keepUserData ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        public void SetBootstrapperInternalState(string state)
        {
            SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", state);
        }

        /// <summary>
        /// Returns null before detection has written the variable, and callers that call Equals on
        /// the result then throw.
        /// </summary>
        public string GetBootstrapperInternalState()
        {
            return GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE");
        }

        public bool RequiresRestart()
        {
            return IsRestartRequired;
        }

        public void SetShouldRestartOnExit(bool shouldRestart)
        {
            RestartOnExit = shouldRestart;
        }

        /// <summary>
        /// The display name comes from the loaded bootstrapper data and is used in the prerequisite
        /// download and install error messages.
        /// </summary>
        public string GetDotNetDisplayName()
        {
            return _bootstrapperApplicationData.GetDotNetPackageDisplayName();
        }

        /// <summary>
        /// Evaluates each launch condition in the bundle's order and stops at the first that fails;
        /// with a UI its formatted message goes to the error panel, and in quiet mode the failure
        /// is logged and the engine quits with 1.
        /// </summary>
        private bool VerifyLaunchConditions()
        {
            foreach (var condition in _bootstrapperApplicationData.LaunchConditions)
            {
                if (!Engine.EvaluateCondition(condition.Condition))
                {
                    if (!_isQuietInstall)
                    {
                        this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                        {
                            this._window.HasError = true;
                            this._window.ViewModel.ErrorMessageVM.ErrorMessage = this.Engine.FormatString(condition.Message);
                            this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }));
                    }
                    else
                    {
                        Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate($"#@# Launch Condition not met, Condition: '{condition.Condition}', Message: '{this.Engine.FormatString(condition.Message)}' #@#"));
                        Engine.Quit(1);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Skips the check when the bundle version or any related version is unknown; otherwise
        /// UpgradeUtil.IsSilentReleaseUpgrade decides whether the installed version must be removed
        /// first.
        /// </summary>
        private bool VerifyExistingVersion()
        {
            var wixBundleVersion = Engine.StringVariables.Contains("WixBundleVersion") ?
                Engine.StringVariables["WixBundleVersion"] :
                string.Empty;

            // The bundle version is normalized by UpgradeUtil before parsing, because
            // System.Version needs two to four numeric parts.
            var currentVersion = string.IsNullOrEmpty(wixBundleVersion) ? null : new System.Version(UpgradeUtil.NormalizeVersion(wixBundleVersion));

            if (currentVersion == null)
                return true;

            // A related bundle version takes precedence over a related MSI version.
            var detectedVersion = _detectedRelatedBundle ?? _detectedRelatedMSI;
            if (detectedVersion == null)
                return true;

            if (UpgradeUtil.IsSilentReleaseUpgrade(detectedVersion, currentVersion))
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                        new ThreadStart(delegate
                        {
                            this._window.HasError = true;
                            this._window.ViewModel.ErrorMessageVM.ErrorMessage =
                                string.Format(Resources.ErrorMessageDialog_UninstallRequiredTextBlock,
                                    UpgradeUtil.GetMajorMinorVersionString(detectedVersion));
                            this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }));
                }
                else
                {
                    Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate($"#@# Incompatible existing version detected: WixBundleVersion: {wixBundleVersion}, Detected Version: {detectedVersion} #@#"));
                    Engine.Quit(1);
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Blocks only the Install action when a downgrade was detected, so uninstall, modify and
        /// repair still run over a newer product.
        /// </summary>
        private bool VerifyDowngrade()
        {
            if (Command.Action != LaunchAction.Install)
                return true;

            if (_isDowngrade)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        this._window.HasError = true;
                        this._window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_Downgrade, "Camtasia 2019");
                        this._window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                    }));
                }
                else
                {
                    Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Unsupported Downgrade Detected #@#"));
                    Engine.Quit(1);
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the blocking-application value through a synchronous Invoke, so this waits for the
        /// dispatcher loop that Run starts after detection.
        /// </summary>
        private bool VerifyBlockingApplications()
        {
            bool bBlocking = false;
            this._window.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
            {
                bBlocking = this._window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None;
            }));
            if (bBlocking)
            {
                if (!_isQuietInstall)
                {
                    this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        this._window.ViewModel.CurrentInstallState = InstallState.CSIsRunning;
                    }));
                }
                else
                {
                    Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Camtasia is open #@#"));
                    Engine.Quit(1);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies each NAME=VALUE argument into an existing engine string or numeric variable, logs
        /// any unknown name, and keeps the TSC_LANG value for culture selection.
        /// </summary>
        private void PassCommandLineArgs()
        {
            // First pass all command line arguments that look like FOO=BAR to the Engine
            var dictionary = Command.GetCommandLineArgs().Select(x =>
            {
                this.Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate($"#@# CommandLineArg: {x} #@#"));
                // Only arguments with exactly one '=' are kept: INSTALLDIR=C:\x gives two parts,
                // A=b=c gives three and is dropped, and /quiet gives one and is dropped.
                var splitElement = x.Split('=');
                if (splitElement.Count() == 2)
                {
                    return new KeyValuePair<string, string>(splitElement[0], splitElement[1]);
                }
                // The empty pair marks an argument to drop; the Where filter below also drops
                // NAME= with an empty value.
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
            }).Where(x => (!string.IsNullOrEmpty(x.Key) && !string.IsNullOrEmpty(x.Value)));

            var stringVariables = Engine.StringVariables;
            var numericVariables = Engine.NumericVariables;
            foreach (var kvp in dictionary)
            {
                // String variables are checked first, so a name that exists as both string and
                // numeric is set only as a string.
                if (stringVariables.Contains(kvp.Key))
                {
                    stringVariables[kvp.Key] = kvp.Value;
                }
                else if (numericVariables.Contains(kvp.Key))
                {
                    // Convert.ToInt64 throws on text that is not a number. That exception escapes
                    // into the first try block in Run, which shows it in a message box and quits.
                    numericVariables[kvp.Key] = Convert.ToInt64(kvp.Value);
                }
                else
                {
                    this.Engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate($"#@# Ignoring unknown argument: {kvp.Key}={kvp.Value} #@#"));
                }
            }
            // The query is deferred, so this enumerates the arguments again, including their log
            // lines; the key match is case-sensitive, and without a match the default pair gives a
            // null Value.
            this.CommandLineLang = dictionary.FirstOrDefault(a => a.Key.Equals("TSC_LANG")).Value;
        }

        /// <summary>
        /// Runs only for a fresh install: TSC_INST_PP_ADDIN equal to "1" enables the add-in, and
        /// any other value, including a missing one, writes "0".
        /// </summary>
        private void PropagateCommandLineFeatureSwitchesToFeatureProperties()
        {
            SetPowerPointFeatureEnabled(GetString("TSC_INST_PP_ADDIN") == NeverTranslateClass.NeverTranslate("1"));
        }

        /// <summary>
        /// Posted after detection has written its variables, so the view model initializes from
        /// their final values.
        /// </summary>
        private void InitializeUIBasedOnProperties()
        {
            this._window.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new ThreadStart(() => { _window.ViewModel.Initialize(); }));
        }
    }
}
