/*
 * Drives a WiX bootstrapper bundle. It parses the command line and takes a machine-wide mutex so
 * only one copy runs. It then asks the engine to detect what is installed and picks the UI
 * culture. After that it either shows the installer window or, when display is not Full, plans and
 * applies with no UI. Engine callbacks run off the UI thread, so every window or view-model change
 * is posted to the dispatcher captured in Run, and two reset events hand control between the
 * detect-complete callback and the thread choosing the culture. Detection writes
 * TSC_BOOTSTRAPPER_INTERNAL_STATE (Install, Uninstall, Modify or Repair), which later callbacks
 * read to choose progress text, feature plans and panels, while getters and setters over bundle
 * variables let the window read and change choices before Install, Uninstall, Modify or Repair
 * starts planning.
 */
#region


using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Threading;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Helpers;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using CamtasiaInstallerUI.ViewModel;
using CamtasiaInstallerUI.Windows;
using EditionConstantsCS;
using WixToolset.BootstrapperApplicationApi;
using NeverTranslateNS;

#endregion

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// The same instance is handed to InstallerMainWindow and FilesInUseWindow, which call back
    /// through the interface to read and set bundle variables and to start planning.
    /// </summary>
    public class CamtasiaBootstrapperApplication : BootstrapperApplication, ICamtasiaBootstrapperApplication
    {
        /// <summary>
        /// Created in RunSingleInstance even for quiet runs, so callbacks that read IsCancelling or
        /// HasError on it work in both modes.
        /// </summary>
        private InstallerMainWindow _window;
        /// <summary>
        /// Passed to engine.Apply as the parent window handle; in quiet mode it comes from a hidden
        /// WinForms Form, otherwise from the WPF main window.
        /// </summary>
        private IntPtr _installerWindowHandle;
        private Form _dummyWindow;
        /// <summary>
        /// Set by OnDetectComplete and waited on by RunSingleInstance, so the culture is chosen
        /// only after detection has filled bundle variables such as TSC_LANG.
        /// </summary>
        private ManualResetEventSlim _engineDetectResetEvent = new ManualResetEventSlim();
        /// <summary>
        /// Each detect callback overwrites this, and a parse failure resets it to null;
        /// VerifyExistingVersion prefers it over the MSI version below.
        /// </summary>
        private Version _detectedRelatedBundle;
        private Version _detectedRelatedMSI;
        /// <summary>
        /// Second half of the handshake: OnDetectComplete blocks on this until
        /// SetApplicationCulture has run, so UI setup and launch-condition messages use the chosen
        /// culture.
        /// </summary>
        private ManualResetEventSlim _setCultureEvent = new ManualResetEventSlim();
        private bool _isQuietInstall;
        /// <summary>
        /// Last OverallPercentage seen by OnExecuteProgress, used only to skip posting UI updates
        /// when the value has not changed.
        /// </summary>
        private int _currentProgress = 0;
        /// <summary>
        /// Feature id to detected state for the main package; cleared at each detect of that
        /// package and read by InitializeCamtasiaFeatureStates.
        /// </summary>
        private Dictionary<string, FeatureState> _detectedCamtasiaFeatureStates = new Dictionary<string, FeatureState>();
        private CamtasiaInstallerUI.DataTypes.BootstrapperApplicationData _bootstrapperApplicationData;
        private WixStringLocalizer _wixStringLocalizer;
        private ApplicationCultureDecider _cultureDecider;
        private ApplicationCultureModifier _cultureModifier;
        private string _installedLanguage; 
        /// <summary>
        /// Dispatcher of the thread that runs Run; engine callbacks arrive while that thread is
        /// blocked or pumping, so all UI work is marshalled through it.
        /// </summary>
        private Dispatcher _bootstrapperApplicationDispatcher;

        /// <summary>
        /// Compared against the whole apply status in OnApplyComplete, next to the user-exit code
        /// taken from the low 16 bits.
        /// </summary>
        public const int E_ABORT = -2147467260;

        /// <summary>
        /// Win32-style codes; HRESULT statuses from the engine are reduced with HRESULT_CODE before
        /// they are compared with these.
        /// </summary>
        public enum ErrorCode
        {
            ERROR_SUCCESS = 0,
            ERROR_FILE_NOT_FOUND = 2,
            ERROR_INSTALL_USEREXIT = 1602,
            ERROR_INSTALL_FAILURE = 1603,
            ERROR_SUCCESS_REBOOT_INITIATED = 1641,
            ERROR_SUCCESS_REBOOT_REQUIRED = 3010,
            ERROR_SYSTEM_REQUIREMENTS = 5100
        }

        public CamtasiaBootstrapperApplication()
            : base()
        {
            // Command is read in Run and by the detect callbacks, so this handler has to have
            // stored it before they run.
            Create += CamtasiaBootstrapperApplication_Create;
        }

        private void CamtasiaBootstrapperApplication_Create(object sender, CreateEventArgs e)
        {
            this.Command = e.Command;
        }

        public IBootstrapperCommand Command { get; private set;}
        public int ExitCode { get; set; }
        public bool IsRestartRequired { get; set; }
        public bool RestartOnExit { get; set; }

        public string CommandLineLang { get; set; }

        /// <summary>
        /// The decider combines edition data, the supported-language list, the machine culture and
        /// a selector; the selector and SetApplicationCulture use the same culture modifier
        /// instance.
        /// </summary>
        private void InitializeDependencies()
        {
            _cultureModifier = new ApplicationCultureModifier();
            var supportedLanguagePicker = new LanguageSelector(_cultureModifier);
            _cultureDecider = new ApplicationCultureDecider(
                new EditionConstantsWrapper(), 
                new SupportedLanguageProvider(), 
                new MachineCultureRetriever(), 
                supportedLanguagePicker);
           _wixStringLocalizer = new WixStringLocalizer(new WixLocalizationStringsLoader());
        }

        protected override void Run()
        {
            // Captured first so Quit and all posted UI work target this thread's dispatcher, which
            // Dispatcher.Run pumps later.
            _bootstrapperApplicationDispatcher = Dispatcher.CurrentDispatcher;
            InitializeDependencies();

            try
            {
                ParseCommandLineArgs();
                // Any display mode other than Full counts as quiet: no window is shown and the run
                // goes on without waiting for the user.
                _isQuietInstall = (Command.Display != WixToolset.BootstrapperApplicationApi.Display.Full);
                // A failure in parsing or loading bundle data ends the run with 1603 before the
                // mutex is taken, so _bootstrapperApplicationData is non-null from here on.
                _bootstrapperApplicationData = BootstrapperApplicationDataLoader.Load();
            }
            catch (Exception ex)
            {
                engine.Log(LogLevel.Error, NeverTranslateClass.NeverTranslate("Exception occurred while initializing the bootstrapper application: " + ex.ToString()));
                Quit((int)ErrorCode.ERROR_INSTALL_FAILURE);
                return;
            }

            // The name comes from the MSI product code in the Global namespace, so installs of the
            // same product in different sessions see one another.
            var globalMutexName = NeverTranslateClass.NeverTranslate("Global\\" + _bootstrapperApplicationData.GetMSIProductCode());
            bool inSingleInstance = false;

            try
            {
                // Allow all users to access this global mutex so non-admin users will block when an admin install is running and vice versa
                MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                MutexSecurity mutexSecurity = new MutexSecurity();
                mutexSecurity.AddAccessRule(rule);

                // Check whether another installation is running
                using (Mutex mutex = MutexAcl.Create(true, globalMutexName, out inSingleInstance, mutexSecurity))
                {
                    // Instance that is gonna run the bundle
                    if (inSingleInstance)
                    {
                        // RunSingleInstance returns only after Dispatcher.Run ends, so the mutex
                        // handle stays open for the whole install and is closed when the using
                        // block ends.
                        RunSingleInstance();
                    }
                }
            }
            catch (Exception ex)
            {
                engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate(string.Format("Exception occurred: {0}", ex.Message)));

                // if we didn't actually start the installation then let's force starting installation anyway. 
                // better to err on the side of extra logs than no logs.
                if (!inSingleInstance)
                {
                    engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate("Exception occurred but since install did not occur, just to be safe, we will actually launch the setup"));
                    // Setting the flag here also keeps the finally block from reporting an install
                    // in progress after this fallback run.
                    inSingleInstance = true;
                    RunSingleInstance();
                }
            }
            finally
            {
                // Reached when MutexAcl.Create reported that the name already existed, so another
                // process created it first; the run ends with exit code 1.
                if (!inSingleInstance)
                {
                    // blocking exit
                    engine.Log(LogLevel.Error, NeverTranslateClass.NeverTranslate("There is already an installation in progress, not installing the application."));

                    if (!_isQuietInstall)
                    {
                        System.Windows.MessageBox.Show(string.Format(Resources.InstallAlreadyInProgress, "Camtasia Editor"), "Camtasia Editor");
                    }

                    Quit(1);
                }
            }
        }

        /// <summary>
        /// Creates the window first so callbacks can use it, starts asynchronous detection and
        /// blocks until OnDetectComplete signals, then picks the culture, which releases
        /// OnDetectComplete. Work that OnDetectComplete posts stays queued until Dispatcher.Run
        /// starts pumping at the end.
        /// </summary>
        private void RunSingleInstance()
        {
            _window = new InstallerMainWindow(this);

            engine.Detect();
            _engineDetectResetEvent.Wait();
            _engineDetectResetEvent.Dispose();

            // A false result means the decider found no supported language; the run ends with
            // success and nothing is installed.
            if (!SetApplicationCulture())
            {
                // The Culture is only set if a supported language was found, if Null returned then it was not supported and the setup should exit.
                Quit((int)ErrorCode.ERROR_SUCCESS);
                return;
            }

            if (_isQuietInstall)
            {
                // A hidden WinForms Form supplies a real window handle for engine.Apply when no
                // window is shown; Quit disposes it.
                _dummyWindow = new Form();
                _installerWindowHandle = _dummyWindow.Handle;
            }
            else
            {
                _window.Show();
                _installerWindowHandle = new WindowInteropHelper(_window).Handle;
            }

            // Pumps this thread until Quit calls InvokeShutdown; engine callbacks keep posting
            // work here meanwhile.
            System.Windows.Threading.Dispatcher.Run();
        }

        /// <summary>
        /// Decision inputs, in order: the TSC_LANG value from the command line, the TSC_LANG bundle
        /// variable and the quiet flag. On success the three-letter Windows name (for example ENU
        /// for en-US) is written back to TSC_LANG and kept in _installedLanguage for building help
        /// links.
        /// </summary>
        private bool SetApplicationCulture()
        {
            CultureInfo applicationCulture = _cultureDecider.DecideApplicationCulture(CommandLineLang, GetString("TSC_LANG"), _isQuietInstall);
            bool languageSelected = (applicationCulture != null);

            if (applicationCulture != null)
            {
                _installedLanguage = applicationCulture.ThreeLetterWindowsLanguageName;

                // This value will the first language and thus the default selected in the UI's ComboBox
                SetInstallLanguage(applicationCulture);

                _cultureModifier.SetApplicationCulture(applicationCulture);
            }

            // Set even when no culture was found, otherwise OnDetectComplete would wait on this
            // event forever.
            _setCultureEvent.Set();
            return languageSelected;
        }

        /// <summary>
        /// Switches the window to the progress panel asynchronously and passes the window's current
        /// cancel flag to the engine, so a cancel requested before apply stops it.
        /// </summary>
        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            // Issue Event handles blocking
            _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    _window.ViewModel.CurrentInstallState = InstallState.Progress;
                    _window.SetupProgressPanelState();
            }));

            args.Cancel = _window.IsCancelling;
            base.OnApplyBegin(args);
        }

        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
            // Progress text follows each package only for a fresh install. The two prerequisite
            // packages also start the view model's StartFakeProgressTimerIfNecessary, while the
            // main package only changes the text.
            if (GetBootstrapperInternalState().Equals("Install", StringComparison.Ordinal))
            {
                _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    if (args.PackageId.Equals("WebView2Setup", StringComparison.Ordinal))
                    {
                        _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallWebView2;
                        _window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();
                    }
                    else if (args.PackageId.Equals("MSVCRedist_x64Setup", StringComparison.Ordinal))
                    {
                        _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallMSVCRedist;
                        _window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();
                    }
                    else if (args.PackageId.Equals("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
                    {
                        _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallCamtasia;
                    }
                }));
            }
        }

        /// <summary>
        /// A prerequisite package counts as failed when its status, reduced to a Win32 code, is not
        /// 0, 1641 or 3010, so a reboot request still counts as success. Example: status 0x80070643
        /// reduces to 1603 and shows that code with a help link for the install language. The first
        /// failure wins because the posted work checks HasError. No check is made during Uninstall.
        /// </summary>
        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            string bootstrapperState = GetBootstrapperInternalState();

            if (bootstrapperState.Equals("Install", StringComparison.Ordinal) ||
                bootstrapperState.Equals("Modify", StringComparison.Ordinal) ||
                bootstrapperState.Equals("Repair", StringComparison.Ordinal))
            {
                var isWebView2Runtime = args.PackageId.Equals("WebView2Setup", StringComparison.Ordinal);
                var isMSVCRedist = args.PackageId.Equals("MSVCRedist_x64Setup", StringComparison.Ordinal);

                if (isWebView2Runtime || isMSVCRedist)
                {
                    int exitCode = HRESULT_CODE(args.Status);

                    const int restartInitiated = (int)ErrorCode.ERROR_SUCCESS_REBOOT_INITIATED;
                    const int restartRequired = (int)ErrorCode.ERROR_SUCCESS_REBOOT_REQUIRED;

                    if (exitCode != (int)ErrorCode.ERROR_SUCCESS && exitCode != restartInitiated && exitCode != restartRequired)
                    {
                        _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                            if (!_window.HasError)
                            {
                                _window.ViewModel.ErrorMessageVM.ErrorCode = String.Format(Resources.ErrorMessageDialog_ErrorTextBlock, exitCode);
                                if (isWebView2Runtime)
                                {
                                    _window.ViewModel.ErrorMessageVM.ErrorMessage = String.Format(Resources.ErrorMessageDialog_WebView2InstallFailed, CamtasiaRedirects.RedirectHelper.FormRedirectUri("webview2installfailure", _installedLanguage), "Camtasia Editor");
                                }
                                else if (isMSVCRedist)
                                {
                                    _window.ViewModel.ErrorMessageVM.ErrorMessage = String.Format(Resources.ErrorMessageDialog_MSVCRedistInstallFailed, CamtasiaRedirects.RedirectHelper.FormRedirectUri("msvcredistx64installfailure", _installedLanguage), "Camtasia Editor");
                                }

                                _window.HasError = true;
                                _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                            }
                        }));
                    }
                }
            }

            base.OnExecutePackageComplete(args);
        }

        /// <summary>
        /// Keeps the low 16 bits of an HRESULT, where a wrapped Win32 error carries its code:
        /// 0x80070643 &amp; 0xFFFF gives 0x643, which is 1603.
        /// </summary>
        private int HRESULT_CODE(int hresult)
        {
            return hresult & 0xFFFF;
        }

        /// <summary>
        /// Records the status and restart flag, then in UI mode picks a panel. A non-negative
        /// status is success. An abort, or a status whose low 16 bits are 1602, is a user cancel.
        /// Anything else is an error. Quiet runs skip the UI and quit with the raw status as the
        /// exit code.
        /// </summary>
        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            ExitCode = args.Status;
            IsRestartRequired = (args.Restart == ApplyRestart.RestartRequired);

            if (!_isQuietInstall)
            {
                if (ExitCode >= (int)ErrorCode.ERROR_SUCCESS)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        if (!_window.HasError)
                        {
                            _window.CloseCancelWindow();
                            _window.ViewModel.CurrentInstallState = InstallState.Finished;
                            _window.SetupFinishedPanelState();
                        }
                    }));
                }
                else if (ExitCode == E_ABORT || HRESULT_CODE(ExitCode) == (int)ErrorCode.ERROR_INSTALL_USEREXIT)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        // Overwrites the internal state with Cancel before showing the finished
                        // panel, so later readers of TSC_BOOTSTRAPPER_INTERNAL_STATE see the run
                        // as cancelled.
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Cancel");
                        _window.CloseCancelWindow();
                        _window.ViewModel.CurrentInstallState = InstallState.Finished;
                        _window.SetupFinishedPanelState();
                    }));
                }
                else
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        if (!_window.HasError)
                        {
                            // Win32Exception supplies the system text for the reduced code; when
                            // that text is empty, a generic message and the bundle log path, if
                            // defined, are shown instead.
                            string errorMessage = new Win32Exception(HRESULT_CODE(ExitCode)).Message;

                            if (string.IsNullOrEmpty(errorMessage))
                            {
                                _window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                                _window.ViewModel.ErrorMessageVM.ErrorMessage = String.Format(Resources.ErrorMessageDialog_GeneralError, "Camtasia Editor");
                                _window.ViewModel.ErrorMessageVM.LogFile = engine.ContainsVariable("WixBundleLog")
                                    ? engine.GetVariableString("WixBundleLog")
                                    : string.Empty;
                            }
                            else
                            {
                                _window.ViewModel.ErrorMessageVM.ErrorCode = String.Format(Resources.ErrorMessageDialog_ErrorTextBlock, HRESULT_CODE(ExitCode));
                                _window.ViewModel.ErrorMessageVM.ErrorMessage = errorMessage;
                            }

                            _window.HasError = true;
                            _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }
                    }));
                }
            }
            else
            {
                Quit(ExitCode);
            }

            base.OnApplyComplete(args);
        }

        protected override void OnDetectPackageBegin(DetectPackageBeginEventArgs args)
        {
            // Prefix match, so any package id starting with the main package id is tracked;
            // clearing keeps features from an earlier detect pass from being reused.
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            _detectedCamtasiaFeatureStates.Clear();
        }

        protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
        {
            // TryParse leaves the field null when the text does not parse; with several related
            // bundles the last one reported wins.
            Version.TryParse(args.Version, out _detectedRelatedBundle);
        }

        protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            Version.TryParse(args.Version, out _detectedRelatedMSI);
        }

        protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            // Keyed by feature id; InitializeCamtasiaFeatureStates later looks up the add-in
            // feature here.
            _detectedCamtasiaFeatureStates.Add(args.FeatureId, args.State);
        }

        /// <summary>
        /// Combines the main package's detected state with the launch action. With the package
        /// Present or Obsolete, Install or Uninstall gives Uninstall, Modify and Repair keep their
        /// names, and any other action leaves the variable unchanged. Any other package state gives
        /// Install. Only Present counts as installed when choosing the add-in default.
        /// </summary>
        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            if (!args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                return;
            }

            // If the package is present, modify, repair, or uninstall.
            if (PackageState.Present.Equals(args.State) || PackageState.Obsolete.Equals(args.State))
            {
                switch (Command.Action)
                {
                    case LaunchAction.Install:
                    case LaunchAction.Uninstall:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Uninstall");
                        break;
                    case LaunchAction.Modify:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Modify");
                        break;
                    case LaunchAction.Repair:
                        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Repair");
                        break;
                }
            }
            // Otherwise by default raise install action.
            else
            {
                SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Install");
            }

            InitializeCamtasiaFeatureStates(args.State == PackageState.Present);
        }

        /// <summary>
        /// Runs on the engine callback thread: it releases RunSingleInstance, then blocks until the
        /// culture is chosen. Each of the three checks posts an error panel or quits on failure;
        /// only when all pass does it show the matching panel or, in quiet mode, start planning
        /// directly.
        /// </summary>
        protected override void OnDetectComplete(DetectCompleteEventArgs args)
        {
            _engineDetectResetEvent.Set();
            _setCultureEvent.Wait();
            _setCultureEvent.Dispose();

            InitializeUIBasedOnProperties();

            if (!VerifyLaunchConditions())
            {
                return;
            }

            if (!VerifyExistingVersion())
            {
                return;
            }

            if (!VerifyBlockingApplications())
            {
                return;
            }

            // Kickoff install, uninstall, modify and or repair.
            if (string.CompareOrdinal(GetBootstrapperInternalState(), "Install") == 0)
            {
                if (!_isQuietInstall)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        _window.ViewModel.CurrentInstallState = InstallState.Install;
                    }));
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
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                            // If Camtasia Studio is installed, we ask the user if he wants to repair or uninstall
                        _window.ViewModel.CurrentInstallState = Command.Action == LaunchAction.Uninstall
                                ? InstallState.Uninstall
                                : InstallState.Change;
                    }));
                }
                else
                {
                    // In quiet mode an installed product with the Install action does nothing and
                    // exits with success; only an explicit Uninstall action plans an uninstall.
                    if (Command.Action == LaunchAction.Uninstall)
                    {
                        Uninstall();
                    }
                    else
                    {
                        Quit((int)ErrorCode.ERROR_SUCCESS);
                    }
                }
            }
            else if (string.CompareOrdinal(GetBootstrapperInternalState(), "Modify") == 0)
            {
                if (!_isQuietInstall)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        _window.ViewModel.CurrentInstallState = InstallState.Change;
                    }));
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
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        _window.ViewModel.CurrentInstallState = InstallState.Change;
                    }));
                }
                else
                {
                    Repair();
                }
            }
        }

        /// <summary>
        /// Quiet runs answer Error so the engine never waits on a prompt, and a 1602 code is
        /// answered Ok. Other errors get a modal message box when the UI hint asks for more than an
        /// OK button; otherwise they go to the error panel and args.Result keeps its default.
        /// </summary>
        protected override void OnError(WixToolset.BootstrapperApplicationApi.ErrorEventArgs args)
        {
            if (_isQuietInstall)
            {
                // ensure the bootstrapper application doesn't hang.
                args.Result = Result.Error;
                return;
            }
            else if (args.ErrorCode == (int)ErrorCode.ERROR_INSTALL_USEREXIT)
            {
                // don't let canceling be an option. Never should have been an option in the first place.
                args.Result = Result.Ok;
                return;
            }

            ErrorMessageRetriever errorMessageRetriever = new ErrorMessageRetriever();
            MessageBoxButtons msgBoxButtonsType = errorMessageRetriever.GetMessageBoxButtonsForUIHint(args.UIHint);
            string message = errorMessageRetriever.GetErrorMessageForErrorCode(args.ErrorCode, args.ErrorMessage, args.Data);
            
            if (msgBoxButtonsType != MessageBoxButtons.OK)
            {
                // Determine what to do based on the result of the message box display.
                var result = DialogResult.None;

                // Invoke rather than BeginInvoke: the engine thread must wait for the user's
                // answer before args.Result can be set.
                _bootstrapperApplicationDispatcher.Invoke(new System.Threading.ThreadStart(delegate {
                    // Wraps the WPF window handle so the WinForms message box is owned by the
                    // installer window; the handle is released afterwards so the wrapper does not
                    // keep it.
                    NativeWindow window = new NativeWindow();
                    window.AssignHandle(new WindowInteropHelper(_window).Handle);
                    result = System.Windows.Forms.MessageBox.Show(window, message, "Camtasia Editor", msgBoxButtonsType, MessageBoxIcon.Hand);
                    window.ReleaseHandle();
                }));

                args.Result = errorMessageRetriever.GetWixResultForDialogResult(result);
            }
            else
            {
                _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    _window.HasError = true;

                    _window.ViewModel.ErrorMessageVM.ErrorCode = String.Format(Resources.ErrorMessageDialog_ErrorTextBlock, args.ErrorCode);
                    _window.ViewModel.ErrorMessageVM.ErrorMessage = message;
                    _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                }));
            }
        }

        /// <summary>
        /// Posts a UI update only when the overall percentage changed and no error is showing, but
        /// always records the value and forwards the cancel flag. Example: 40 then 40 posts once,
        /// and a following 41 posts again.
        /// </summary>
        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            if (!_window.HasError && args.OverallPercentage != _currentProgress)
            {
                _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    _window.ViewModel.CurrentInstallState = InstallState.Progress;
                    _window.IsWorking = true;

                    _window.ViewModel.ProgressVM.ExecuteProgressChanged(args.OverallPercentage);
                }));
            }

            _currentProgress = args.OverallPercentage;
            args.Cancel = _window.IsCancelling;

            base.OnExecuteProgress(args);
        }

        /// <summary>
        /// Quiet runs answer Ok. Otherwise the dialog runs synchronously on the UI thread:
        /// confirming with AutoClose gives Ok, confirming with the other option gives Ignore, and
        /// closing or declining gives Cancel.
        /// </summary>
        protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
            if (_isQuietInstall)
            {
                args.Result = Result.Ok;
            }
            else
            {
                _bootstrapperApplicationDispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate {
                    var filesInUseWindow = new FilesInUseWindow(this, args.Files);
                    if (filesInUseWindow.ShowDialog() == true)
                    {
                        args.Result = (filesInUseWindow.FilesInUseOptionSelected == FilesInUseOption.AutoClose) ? Result.Ok : Result.Ignore;
                    }
                    else
                    {
                        args.Result = Result.Cancel;
                    }
                }));
            }
        }

        /// <summary>
        /// A non-negative plan status applies at once with the stored window handle as parent; a
        /// failed plan quits with exit code 0.
        /// </summary>
        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            if (args.Status >= 0)
            {
                _window.IsWorking = true;
                engine.Apply(_installerWindowHandle);
            }
            else
            {
                Quit((int)ErrorCode.ERROR_SUCCESS);
            }

            base.OnPlanComplete(args);
        }

        protected override void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
            // For Install and Modify, every feature of the main package is planned Local, except
            // the add-in feature, which is planned Absent when IsPowerPointFeatureEnabled is
            // false. For Repair and Uninstall the engine's planned state is left as it is.
            if (args.PackageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
            {
                // initial install state is present. based on properties set this to absent if needed.
                // user can then modify feature via repair if necessary.
                if (string.Compare(GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE"), "Install") == 0
                    || string.Compare(GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE"), "Modify") == 0)
                {
                    args.State = FeatureState.Local;

                    if (args.FeatureId == "Options_PPAddin" && !IsPowerPointFeatureEnabled())
                    {
                        args.State = FeatureState.Absent;
                    }
                }
            }

            base.OnPlanMsiFeature(args);
        }

        /// <summary>
        /// This and the cache callbacks below pass the window's cancel flag back to the engine, so
        /// a cancel confirmed in the UI stops caching and progress.
        /// </summary>
        protected override void OnProgress(ProgressEventArgs args)
        {
            args.Cancel = _window.IsCancelling;
            base.OnProgress(args);
        }

        protected override void OnCacheAcquireResolving(CacheAcquireResolvingEventArgs args)
        {
            args.Cancel = _window.IsCancelling;
            base.OnCacheAcquireResolving(args);
        }

        protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
        {
            args.Cancel = _window.IsCancelling;
        }

        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            args.Cancel = _window.IsCancelling;
        }

        /// <summary>
        /// When caching fails with a file-not-found status and WixBundleOriginalSource is set but
        /// missing on disk, the error panel names that path. The action is set to None in every
        /// case.
        /// </summary>
        protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
            // If the end-user provide a full path that not exists, it will lead to a File Not Found error. The original source file
            // should exist.

            string originalSource = engine.ContainsVariable(NeverTranslateClass.NeverTranslate("WixBundleOriginalSource"))
                ? engine.GetVariableString(NeverTranslateClass.NeverTranslate("WixBundleOriginalSource"))
                : string.Empty;

            const int fileNotFound = (int)ErrorCode.ERROR_FILE_NOT_FOUND;
            if (HRESULT_CODE(args.Status) == fileNotFound && !string.IsNullOrEmpty(originalSource) && !File.Exists(originalSource))
            {
                _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    if (!_window.HasError)
                    {
                        _window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                        _window.ViewModel.ErrorMessageVM.ErrorMessage = String.Format(Resources.ErrorMessageDialog_OriginalSourceMissing, originalSource);

                        _window.HasError = true;
                        _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                    }
                }));
            }

            args.Action = BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION.None;
        }

        protected override void OnShutdown(ShutdownEventArgs args)
        {
            // If restarting because the user clicked the restart button and not the restart prompt,
            // do the restart here.
            args.Action = RestartOnExit ? BOOTSTRAPPER_SHUTDOWN_ACTION.Restart : args.Action;

            base.OnShutdown(args);
        }

        /// <summary>
        /// Returns null when the engine is not available or the variable is undefined; callers that
        /// compare with "1" or "0" then fall to their own default.
        /// </summary>
        public string GetString(string stringName)
        {
            if (engine != null && engine.ContainsVariable(stringName))
            {
                return engine.GetVariableString(stringName);
            }

            return null;
        }

        /// <summary>
        /// The false argument stores the value as a plain, unformatted string; nothing happens when
        /// the engine is null.
        /// </summary>
        public void SetString(string stringName, string value)
        {
            if (engine != null)
            {
                engine.SetVariableString(stringName, value, false);
            }
        }

        /// <summary>
        /// These only start planning; OnPlanComplete then applies, and nothing happens when the
        /// engine is null.
        /// </summary>
        public void Repair()
        {
            engine?.Plan(LaunchAction.Repair);
        }

        public void Uninstall()
        {
            engine?.Plan(LaunchAction.Uninstall);
        }

        public void Modify()
        {
            engine?.Plan(LaunchAction.Modify);
        }

        public void Install()
        {
            engine?.Plan(LaunchAction.Install);
        }

        public bool Cancel()
        {
            return _window.ShowCancelWindow();
        }

        /// <summary>
        /// Stores the detection result in the view model and, when any blocking application is
        /// found, switches to the running-applications panel; the return value is true in that
        /// case.
        /// </summary>
        public bool CheckCamtasiaRunning()
        {
            _window.ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();
            if (_window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None)
            {
                _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                    _window.ViewModel.CurrentInstallState = InstallState.CSIsRunning;
                }));
            }

            return (_window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None);
        }

        /// <summary>
        /// Gives the engine the exit code, stops the dispatcher loop so Dispatcher.Run returns and
        /// Run can finish, and disposes the hidden quiet-mode form if one was created.
        /// </summary>
        public void Quit(int exitCode)
        {
            engine?.Quit(exitCode);
            _bootstrapperApplicationDispatcher?.InvokeShutdown();
            _dummyWindow?.Dispose();
        }

        public string DesiredProgramFilesPath()
        {
            return GetString("ProgramFiles6432Folder");
        }

        public void GetInstallationSize(ref long lInstallSize)
        {
            // Reads from the bundle data loaded in Run.
            lInstallSize = _bootstrapperApplicationData.GetInstallationSize();
        }

        /// <summary>
        /// Only "0" means disabled, so an undefined variable counts as enabled:
        /// string.Compare(null, "0") is negative, not zero.
        /// </summary>
        public bool IsPowerPointFeatureEnabled()
        {
            // TSC_FEATURE_POWER_POINT_ADD_IN == 0 
            return string.Compare(GetString("TSC_FEATURE_POWER_POINT_ADD_IN"), NeverTranslateClass.NeverTranslate("0")) != 0;
        }

        public void SetPowerPointFeatureEnabled(bool enabled)
        {
            // TSC_FEATURE_POWER_POINT_ADD_IN == 1 or 0 depending on the enabled parameter
            SetString("TSC_FEATURE_POWER_POINT_ADD_IN", enabled ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
        }

        public void SetInstallLanguage(CultureInfo language)
        {
            SetString("TSC_LANG", language.ThreeLetterWindowsLanguageName);
        }

        public string GetInstallDir()
        {
            // FormatString expands any bracketed variable references stored in INSTALLDIR, so
            // callers get a concrete path.
            return engine.FormatString(GetString("INSTALLDIR"));
        }

        public void SetInstallDir(string installLocation)
        {
            SetString("INSTALLDIR", installLocation);
        }

        /// <summary>
        /// Only the exact text "1" counts as true; an undefined variable gives false.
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
        
        /// <summary>
        /// Unlike the shortcut and start flags this defaults to true: only "0" means false, so an
        /// undefined variable keeps user data.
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
        /// Starts from the TSC_INST_PP_ADDIN default, where "1" means on. When the package is
        /// installed and a state was detected for the add-in feature, that state wins, and any
        /// state but Absent counts as enabled. The result lands in TSC_FEATURE_POWER_POINT_ADD_IN,
        /// which OnPlanMsiFeature reads.
        /// </summary>
        private void InitializeCamtasiaFeatureStates(bool installed)
        {
            // Default state based on what was set at design and passed in the properties.
            bool bPowerPointFeatureEnabled = GetString("TSC_INST_PP_ADDIN") == NeverTranslateClass.NeverTranslate("1");
            if (installed)
            {
                // If already installed retrieve the powerpoint feature state
                FeatureState detectedAddInFeatureState;
                if (_detectedCamtasiaFeatureStates.TryGetValue("Options_PPAddin", out detectedAddInFeatureState))
                {
                    bPowerPointFeatureEnabled = (detectedAddInFeatureState != FeatureState.Absent);
                }
            }

            SetPowerPointFeatureEnabled(bPowerPointFeatureEnabled);
        }

        /// <summary>
        /// Checks conditions in bundle-data order and stops at the first that evaluates false. In
        /// UI mode its message is localized for the UI thread's culture and formatted by the
        /// engine; in quiet mode the condition is logged and the run quits with 1.
        /// </summary>
        private bool VerifyLaunchConditions()
        {
            // verify launch conditions
            IEnumerable<BalCondition> vLaunchInfo = _bootstrapperApplicationData.LaunchConditions;
            foreach (BalCondition condition in vLaunchInfo)
            {
                if (!engine.EvaluateCondition(condition.Condition))
                {
                    if (!_isQuietInstall)
                    {
                        _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                            // Display error message and close setup.
                            _window.HasError = true;
                            _window.ViewModel.ErrorMessageVM.ErrorMessage = engine.FormatString(_wixStringLocalizer.Localize(condition.Message, Thread.CurrentThread.CurrentUICulture));
                            _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                        }));
                    }
                    else
                    {
                        engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Launch Condition not met, Condition: '" + condition.Condition + "', Message: '" + engine.FormatString(condition.Message) + "' #@#"));
                        Quit(1);
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when there is nothing to compare: no WixBundleVersion, or no detected
        /// related bundle or MSI. A silent-release match blocks every action, while a downgrade
        /// blocks only the Install action.
        /// </summary>
        private bool VerifyExistingVersion()
        {
            string bundleVersion = engine.ContainsVariable("WixBundleVersion") ? engine.GetVariableString("WixBundleVersion") : string.Empty;
            Version current = string.IsNullOrEmpty(bundleVersion) ? null : new Version(UpgradeUtil.NormalizeVersion(bundleVersion));
            if (current == null)
            {
                return true;
            }

            Version detectedVersion = _detectedRelatedBundle ?? _detectedRelatedMSI;
            if (detectedVersion == null)
            {
                return true; // nothing installed.
            }

            if (UpgradeUtil.IsSilentRelease(detectedVersion, current))
            {
                if (!_isQuietInstall)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        // Display error message and close setup.
                        _window.HasError = true;
                        _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_UninstallRequiredTextBlock, "Camtasia Editor");
                        _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                    }));
                }
                else
                {
                    engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate(string.Format("#@# Incompatible existing version detected: {0}: {1}, Detected Version: {2} #@#",
                        "WixBundleVersion",
                        bundleVersion,
                        detectedVersion)));

                    Quit(1);
                }

                return false;
            }

            if (Command.Action == LaunchAction.Install && UpgradeUtil.IsDowngrade(detectedVersion, current))
            {
                if (!_isQuietInstall)
                {
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        // Display error message and close setup.
                        _window.HasError = true;
                        _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_Downgrade, "Camtasia Editor");
                        _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                    }));
                    
                }
                else
                {
                    engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Unsupported Downgrade Detected #@#"));
                    Quit(1);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the view model on the UI thread with a synchronous Invoke at Background priority;
        /// items of equal priority run in order, so the Initialize posted just before by
        /// InitializeUIBasedOnProperties has already run.
        /// </summary>
        private bool VerifyBlockingApplications()
        {
            bool bBlocking = false;

            _bootstrapperApplicationDispatcher.Invoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                bBlocking = _window.ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None;
            }));

            if (bBlocking)
            {
                if (!_isQuietInstall)
                {
                    // Display error message and close Setup.
                    _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                        // Display error message and close setup.
                        _window.ViewModel.CurrentInstallState = InstallState.CSIsRunning;
                    }));
                }
                else
                {
                    engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Camtasia is open #@#"));
                    Quit(1);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies command-line variables that the bundle marks overridable to the engine and logs
        /// unknown arguments. It keeps TSC_LANG, matched case-sensitively, for the culture
        /// decision; that value is null when the key was not given, because FirstOrDefault then
        /// returns an empty pair.
        /// </summary>
        private void ParseCommandLineArgs()
        {
            var baData = new WixToolset.BootstrapperApplicationApi.BootstrapperApplicationData();
            var command = Command.ParseCommandLine();

            command.SetOverridableVariables(baData.Bundle.OverridableVariables, engine);

            foreach (var unknownArg in command.UnknownCommandLineArgs)
            {
                engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Ignoring unknown argument: " + unknownArg + " #@#"));
            }

            CommandLineLang = command.Variables.FirstOrDefault(a => a.Key.Equals("TSC_LANG")).Value;
        }

        /// <summary>
        /// Posted rather than run inline because this is called on the engine thread and the view
        /// model belongs to the UI thread.
        /// </summary>
        private void InitializeUIBasedOnProperties()
        {
            _bootstrapperApplicationDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate {
                // Initialize UI based on report properties.
                _window.ViewModel.Initialize();
            }));
        }
    }
}
