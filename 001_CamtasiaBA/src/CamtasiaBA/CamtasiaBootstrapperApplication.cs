/*
 * Drives a WiX Burn managed bootstrapper application. Run parses the command line and bundle data,
 * takes a machine-wide mutex keyed by the MSI product code, and runs the installer on a WPF
 * dispatcher thread. Detection callbacks run on the engine's thread and hand off to that thread
 * through two events, so the language is chosen after detection but before the UI is initialized
 * and the launch checks run. Detection stores the chosen action in the
 * TSC_BOOTSTRAPPER_INTERNAL_STATE bundle variable, which later callbacks branch on. Plan, apply,
 * progress and error callbacks push state into the window's view model through its Dispatcher and
 * hand the window's cancel flag back to the engine, while quiet runs call Plan or Quit directly
 * instead of changing screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
using CamtasiaBA.DataTypes;
using CamtasiaBA.Helpers;
using CamtasiaBA.Interfaces;
using CamtasiaBA.Localization;
using CamtasiaBA.Properties;
using CamtasiaBA.ViewModel;
using CamtasiaBA.Windows;
using CamtasiaRedirects;
using EditionConstantsCS;
using NeverTranslateNS;
using WixToolset.Mba.Core;

namespace CamtasiaBA
{
  /// <summary>
  ///   Bootstrapper application that orchestrates installation, such as executing the prereqs
  ///   and MSI, as well as setting the application culture
  /// </summary>
  public class CamtasiaBootstrapperApplication : BootstrapperApplication, ICamtasiaBootstrapperApplication
  {
    /// <summary>
    /// Created in RunSingleInstance before Detect. The engine callbacks dereference it, including
    /// in quiet mode, where it is never shown.
    /// </summary>
    private InstallerMainWindow _window;
    /// <summary>
    /// 0x80004004 does not fit in an int, so unchecked wraps it to -2147467260. OnApplyComplete
    /// compares the apply status with it to treat an abort as a user cancel.
    /// </summary>
    public const int E_ABORT = unchecked((int)0x80004004);

    /// <summary>
    /// Set by OnDetectComplete on the engine thread. RunSingleInstance blocks on it after Detect,
    /// so the culture is decided only once detection has finished and bundle variables such as
    /// TSC_LANG are settled.
    /// </summary>
    private readonly ManualResetEventSlim _engineDetectResetEvent = new ManualResetEventSlim();
    /// <summary>
    /// The reverse handshake: OnDetectComplete blocks on it until SetApplicationCulture has run. It
    /// is set even when no culture is decided, so the engine thread is always released.
    /// </summary>
    private readonly ManualResetEventSlim _setCultureEvent  = new ManualResetEventSlim();
    /// <summary>
    /// Keyed by feature id and filled only for the main package. It is cleared when that package's
    /// detection begins and read by InitializeCamtasiaFeatureStates.
    /// </summary>
    private readonly Dictionary<string, FeatureState> _detectedCamtasiaFeatureStates = new Dictionary<string, FeatureState>();

    /// <summary>
    /// Parent window handle passed to engine.Apply. It is the hidden Form's handle in quiet mode
    /// and the shown WPF window's handle otherwise.
    /// </summary>
    private IntPtr _installerWindowHandle;
    private Form _dummyWindow;
    /// <summary>
    /// Each related-bundle callback overwrites this field; it is null when none was reported or the
    /// last version text did not parse. VerifyExistingVersion prefers it over the related MSI
    /// version.
    /// </summary>
    private Version _detectedRelatedBundle;
    private Version _detectedRelatedMSI;
    /// <summary>
    /// True for any display mode other than Full. It is set in Run before the bundle data is
    /// loaded.
    /// </summary>
    private bool _isQuietInstall;
    /// <summary>
    /// Last overall percentage seen. It starts at 0, so an initial 0% report does not queue a UI
    /// update.
    /// </summary>
    private int _currentProgress;

    private DataTypes.BootstrapperApplicationData _bootstrapperApplicationData;
    private WixStringLocalizer _wixStringLocalizer;
    private ApplicationCultureDecider _cultureDecider;
    private ApplicationCultureModifier _cultureModifier;
    /// <summary>
    /// Three-letter Windows language name of the decided culture. It is used to build the help
    /// links in prerequisite failure messages.
    /// </summary>
    private string _installedLanguage;

    /// <summary>
    /// Only stores the command; all work starts in Run, which the base class calls.
    /// </summary>
    public CamtasiaBootstrapperApplication(IEngine engine, IBootstrapperCommand bootstrapperCommand)
        : base(engine)
    {
      Command = bootstrapperCommand;
    }

    /// <summary>
    /// The same ApplicationCultureModifier instance is given to the LanguageSelector and later used
    /// by SetApplicationCulture, so both apply culture through one object.
    /// </summary>
    private void InitializeDependencies()
    {
      _cultureModifier = new ApplicationCultureModifier();
      var selector = new LanguageSelector(_cultureModifier);
      _cultureDecider = new ApplicationCultureDecider(new EditionConstantsWrapper(), new SupportedLanguageProvider(), new MachineCultureRetriever(), selector);
      _wixStringLocalizer = new WixStringLocalizer(new WixLocalizationStringsLoader());
    }

    protected override void Run()
    {
      InitializeDependencies();

      try
      {
        // Parsing applies overridable command-line variables to the engine and captures the
        // command-line TSC_LANG before anything else reads them.
        ParseCommandLineArgs();
        _isQuietInstall = Command.Display != Display.Full;
        _bootstrapperApplicationData = BootstrapperApplicationDataLoader.Load();
      }
      catch (Exception ex)
      {
        // If loading fails here, _bootstrapperApplicationData stays null, so the setup quits.
        System.Windows.MessageBox.Show(ex.ToString());
        // Returns before the mutex step, which needs the product code from the loaded data.
        engine.Quit((int)ErrorCode.ERROR_INSTALL_FAILURE);
        return;
      }

      // The Global\ prefix puts the mutex in the machine-wide namespace, so installs of the same
      // product code in different sessions still see each other.
      var mutexIdentifier = NeverTranslateClass.NeverTranslate(@"Global\" + _bootstrapperApplicationData.GetMSIProductCode());
      bool created = false;
      try
      {
        // Grants the World SID full control, so processes under other accounts can open the
        // existing mutex and find out that it exists.
        var rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
        var mutexSecurity = new MutexSecurity();
        mutexSecurity.AddAccessRule(rule);

        // Requests initial ownership; created is true only when this process made the mutex. The
        // using block holds it for all of RunSingleInstance, which blocks in Dispatcher.Run until
        // Quit.
        using (Mutex mutex = new Mutex(true, mutexIdentifier, out created, mutexSecurity))
        {
          if (created == true)
          {
            RunSingleInstance();
          }
        }
      }
      catch (Exception ex)
      {
        engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate($"Exception occurred: {ex.Message}"));
        //If we do encounter some exception we want to make sure installation still occurs
        if (!created)
        {
          // Here created is still false, so the exception came before or during mutex creation,
          // and the installer runs without the single-instance guard. Setting created to true
          // keeps the finally block from reporting a running install.
          engine.Log(LogLevel.Standard, NeverTranslateClass.NeverTranslate($"Exception occurred but since install did not occur, just to be safe, we will actually launch the setup"));
          created = true;
          RunSingleInstance();
        }
      }
      finally
      {
        // created is still false only when the mutex already existed. The user gets a message
        // unless the run is quiet, and exit code 1 is reported.
        if (!created)
        {
          engine.Log(LogLevel.Error, NeverTranslateClass.NeverTranslate($"There is already an installation in progress, not installing the application."));
          if (!_isQuietInstall)
          {
            System.Windows.MessageBox.Show(string.Format(Resources.InstallAlreadyInProgress, "Camtasia 2025"), "ObsaDex Camtasia 2025");
          }
          ExitCode = 1;
        }
      }
    }

    /// <summary>
    /// The window is created on this thread, so its Dispatcher is the one that Dispatcher.Run pumps
    /// at the end. It is created before Detect so detection callbacks can already queue work on it.
    /// </summary>
    private void RunSingleInstance()
    {
      _window = new InstallerMainWindow(this);

      // Detect returns at once and its callbacks run on the engine thread, so this thread waits
      // for OnDetectComplete's signal. The event is disposed because it is used only once.
      engine.Detect();
      _engineDetectResetEvent.Wait();
      _engineDetectResetEvent.Dispose();

      // Quit shuts down the dispatcher, and the return skips Dispatcher.Run, so the thread ends
      // here.
      if (!SetApplicationCulture())
      {
        // User cancelled language selection, quit install.
        Quit((int)ErrorCode.ERROR_SUCCESS);
        return;
      }

      // Since MBA doesn't support quiet UI for embedded installs (ObsaDex Bundles), we will need to fake a dummy window.
      if (_isQuietInstall)
      {
        _dummyWindow = new Form();
        // Reading Handle makes the Form create its native window without showing it, which gives
        // Apply a parent handle in quiet mode.
        _installerWindowHandle = _dummyWindow.Handle;
      }
      else
      {

        _window.Show();

        var interopHelper = new WindowInteropHelper(_window);
        // WindowInteropHelper.Handle is zero until the window has a native handle, so it is read
        // after Show.
        _installerWindowHandle = interopHelper.Handle;
      }

      // Pumps this thread until Quit calls InvokeShutdown. All BeginInvoke work queued by engine
      // callbacks runs here.
      Dispatcher.Run();
    }

    /// <summary>
    /// Decides the culture from the command-line TSC_LANG, the TSC_LANG bundle variable and quiet
    /// mode. A null decision returns false; otherwise the three-letter name, e.g. ENU for en-US,
    /// goes into the field and TSC_LANG before the culture is applied.
    /// </summary>
    private bool SetApplicationCulture()
    {
      var decidedCulture = _cultureDecider.DecideApplicationCulture(CommandLineLang, GetString("TSC_LANG"), _isQuietInstall);
      bool isValid = (decidedCulture != null);
      if (decidedCulture != null)
      {
        _installedLanguage = decidedCulture.ThreeLetterWindowsLanguageName;
        SetInstallLanguage(decidedCulture);
        _cultureModifier.SetApplicationCulture(decidedCulture);
      }
      // Set in both outcomes, so OnDetectComplete never waits forever.
      _setCultureEvent.Set();

      return isValid;
    }

    /// <summary>
    /// Switches the UI to the progress panel asynchronously and cancels apply when the user has
    /// already started cancelling.
    /// </summary>
    protected override void OnApplyBegin(ApplyBeginEventArgs args)
    {
      _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                     new ThreadStart(
                                         delegate
                                         {
                                           _window.ViewModel.CurrentInstallState = InstallState.Progress;
                                           _window.SetupProgressPanelState();
                                         }));

      args.Cancel = _window.IsCancelling;
      base.OnApplyBegin(args);
    }

    /// <summary>
    /// Only in the Install state, shows which package is running. The two prerequisite ids also
    /// start the view model's fake progress timer, the main package only changes the progress
    /// state, and other ids leave the UI unchanged.
    /// </summary>
    protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
    {
      var internalState = GetBootstrapperInternalState();
      if (internalState.Equals("Install"))
      {
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             if (args.PackageId.Equals("WebView2Setup"))
                                             {
                                               _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallWebView2;
                                               _window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();
                                             }
                                             else if (args.PackageId.Equals("MSVCRedist_x64Setup"))
                                             {
                                               _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallMSVCRedist;
                                               _window.ViewModel.ProgressVM.StartFakeProgressTimerIfNecessary();
                                             }
                                            else if (args.PackageId.Equals("CamtasiaStudioInstallerx64"))
                                            {
                                                _window.ViewModel.ProgressVM.ProgressState = ProgressState.InstallCamtasia;
                                            }
                                            }));
      }
    }

    /// <summary>
    /// Checks prerequisite results during install, modify or repair only; the main package's result
    /// is left to OnApplyComplete and OnError.
    /// </summary>
    protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
    {
      var internalState = GetBootstrapperInternalState();
      if (internalState.Equals("Install")
          || internalState.Equals("Modify")
          || internalState.Equals("Repair"))
      {
        bool isWebView2Runtime = args.PackageId.Equals("WebView2Setup");
        bool isMSVCRedist = args.PackageId.Equals("MSVCRedist_x64Setup");
        if (isWebView2Runtime || isMSVCRedist)
        {
          // Reduces the status to its low 16 bits, e.g. 0x80070643 becomes 1603. Then 0, 1641 and
          // 3010 count as success.
          var exitCode = HRESULT_CODE(args.Status);
          if ((exitCode != (int)ErrorCode.ERROR_SUCCESS) &&
              (exitCode != (int)ErrorCode.ERROR_SUCCESS_REBOOT_INITIATED) &&
              (exitCode != (int)ErrorCode.ERROR_SUCCESS_REBOOT_REQUIRED))
          {
            _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                           new ThreadStart(
                                               delegate
                                               {
                                                 // The HasError guard keeps an earlier error on
                                                 // screen, so the first failure reported is the one
                                                 // the user sees.
                                                 if (_window.HasError == false)
                                                 {
                                                   _window.ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, exitCode);
                                                   if (isWebView2Runtime)
                                                   {
                                                     _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_WebView2InstallFailed,
                                                                                                                   RedirectHelper.FormRedirectUri("webview2installfailure", _installedLanguage),
                                                                                                                   "Camtasia");
                                                   }
                                                   else if (isMSVCRedist)
                                                   {
                                                     _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_MSVCRedistInstallFailed,
                                                                                                                   RedirectHelper.FormRedirectUri("msvcredistx64installfailure", _installedLanguage),
                                                                                                                   "Camtasia");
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
    /// Keeps the low 16 bits of an HRESULT, e.g. 0x80070642 &amp; 0xFFFF = 0x642 = 1602, so Win32
    /// codes wrapped as HRESULTs can be compared with ErrorCode.
    /// </summary>
    private int HRESULT_CODE(int hresult) => (hresult & 0xFFFF);

    /// <summary>
    /// Records the apply status and restart need. With UI, it then picks one of three screens by
    /// status; in quiet mode it closes the hidden window.
    /// </summary>
    protected override void OnApplyComplete(ApplyCompleteEventArgs args)
    {
      ExitCode = args.Status;
      IsRestartRequired = args.Restart == ApplyRestart.RestartRequired;

      if (!_isQuietInstall)
      {
        // Failure HRESULTs have the high bit set and are negative as int, so every non-negative
        // status takes the finished path.
        if (ExitCode >= (int)ErrorCode.ERROR_SUCCESS)
        {
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                         new ThreadStart(
                                             delegate
                                             {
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
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                         new ThreadStart(
                                             delegate
                                             {
                                               // Marks the run as cancelled in the bundle variable,
                                               // so anything reading the internal state afterwards
                                               // sees Cancel instead of the planned action.
                                               SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Cancel");
                                               _window.CloseCancelWindow();
                                               _window.ViewModel.CurrentInstallState = InstallState.Finished;
                                               _window.SetupFinishedPanelState();
                                             }));
        }
        else
        {
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                         new ThreadStart(
                                             delegate
                                             {
                                               if (!_window.HasError)
                                               {
                                                 // Looks up system text for the low 16 bits of the
                                                 // status. If that text is empty, a generic message
                                                 // is shown with the bundle log path from
                                                 // WixBundleLog, or an empty path when that variable
                                                 // is unset.
                                                 string errorMessage = new Win32Exception(HRESULT_CODE(ExitCode)).Message;
                                                 if (string.IsNullOrEmpty(errorMessage))
                                                 {
                                                   _window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                                                   _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_GeneralError, "Camtasia 2025");
                                                   _window.ViewModel.ErrorMessageVM.LogFile = engine.ContainsVariable("WixBundleLog") ? engine.GetVariableString("WixBundleLog") : string.Empty;
                                                 }
                                                 else
                                                 {
                                                   _window.ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, HRESULT_CODE(ExitCode));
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
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             _window?.Close();
                                           }));
      }
      base.OnApplyComplete(args);
    }

    /// <summary>
    /// Uses an ordinal prefix match, so any package id starting with the main package id counts.
    /// Clearing here leaves only this pass's features for OnDetectMsiFeature to add.
    /// </summary>
    protected override void OnDetectPackageBegin(DetectPackageBeginEventArgs args)
    {
      var packageId = args.PackageId;
      if (!packageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
      {
        return;
      }
      _detectedCamtasiaFeatureStates.Clear();

    }

    protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
    {
      Version.TryParse(args.Version, out _detectedRelatedBundle);
    }

    protected override void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
    {
      var packageId = args.PackageId;
      if (!packageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
      {
        return;
      }
      // A version that fails to parse sets the field to null.
      Version.TryParse(args.Version, out _detectedRelatedMSI);
    }

    protected override void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
    {
      var packageId = args.PackageId;
      if (!packageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
      {
        return;
      }
      // Dictionary.Add throws if the same feature id is reported twice for the main package before
      // the next Clear.
      _detectedCamtasiaFeatureStates.Add(args.FeatureId, args.State);
    }

    protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
    {
      var packageId = args.PackageId;
      // Only want to react to the Camtasia Studio package.
      if (!packageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
      {
        return;
      }

      // Present or Obsolete means a copy of the package is already on the machine. Absent and
      // every other state lead to the Install state.
      var isMajorUpgrade = PackageState.Present.Equals(args.State) || PackageState.Obsolete.Equals(args.State);

      if (isMajorUpgrade)
      {
        switch (Command.Action)
        {
          case LaunchAction.Modify:
            SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Modify");

            break;
          case LaunchAction.Repair:
            SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Repair");
            break;
          // Install with the package already present also maps to Uninstall. OnDetectComplete then
          // shows the UnsafeUninstall screen or, in quiet mode, quits with success instead of
          // uninstalling.
          case LaunchAction.Uninstall:
          case LaunchAction.Install:
            SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Uninstall");
            break;
          // Other actions leave the variable at the value it already had.
          default:
            break;
        }
      }
      else
      {
        SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Install");
      }

      // Only Present counts as installed here, so an Obsolete package falls back to the
      // TSC_INST_PP_ADDIN default.
      InitializeCamtasiaFeatureStates(args.State == PackageState.Present);
    }


    /// <summary>
    /// Runs on the engine thread. It releases RunSingleInstance, then waits until the culture is
    /// set, so UI initialization and launch-condition messages use the chosen language.
    /// </summary>
    protected override void OnDetectComplete(DetectCompleteEventArgs args)
    {
      _engineDetectResetEvent.Set();
      _setCultureEvent.Wait();
      _setCultureEvent.Dispose();

      // Queued before the checks run; VerifyBlockingApplications relies on this order.
      InitializeUIBasedOnProperties();

      // Each check shows its own error screen or quits in quiet mode, so a failed check only needs
      // to return here.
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

      // Proceed with install
      int result = string.CompareOrdinal(GetBootstrapperInternalState(), "Install");
      if (0 == result)
      {
        // With UI, only the screen changes here; a quiet run plans the install right away.
        if(!_isQuietInstall)
        {
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             _window.ViewModel.CurrentInstallState = InstallState.Install;
                                           }));
        }
        else
        {
          Install();
        }

        return;
      }

      result = string.CompareOrdinal(GetBootstrapperInternalState(), "Uninstall");
      if (0 == result)
      {
        if (!_isQuietInstall)
        {
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             // An explicit Uninstall action shows the Uninstall
                                             // screen. Any other action that reaches this state,
                                             // such as Install over a present package, shows
                                             // UnsafeUninstall.
                                             _window.ViewModel.CurrentInstallState = Command.Action == LaunchAction.Uninstall ? InstallState.Uninstall : InstallState.UnsafeUninstall;
                                          }));
        }
        else
        {
          // In a quiet run, only an explicit uninstall proceeds; other actions quit with
          // ERROR_SUCCESS without changing anything.
          if(Command.Action == LaunchAction.Uninstall)
          {
            Uninstall();
          }
          else
          {
            Quit((int)ErrorCode.ERROR_SUCCESS);
          }
        }


        return;
      }

      result = string.CompareOrdinal(GetBootstrapperInternalState(), "Modify");
      if (0 == result)
      {
        if (!_isQuietInstall)
        {

          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(
                                                                                        delegate
                                                                                        {
                                                                                          _window.ViewModel.CurrentInstallState = InstallState.Change;
                                                                                        }));
        }
        else
        {
          Modify();
        }

        return;
      }
      // Repair shares the Change screen with Modify; only a quiet run tells them apart, by calling
      // Repair.
      result = string.CompareOrdinal(GetBootstrapperInternalState(), "Repair");
      if (0 == result)
      { 
        if (!_isQuietInstall)
        {

          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(
                                                                                        delegate
                                                                                        {
                                                                                          _window.ViewModel.CurrentInstallState = InstallState.Change;
                                                                                        }));
        }
        else
        {
          Repair();
        }
      }
    }

    protected override void OnError(WixToolset.Mba.Core.ErrorEventArgs args)
    {
      // MBA rollback logic doesn't properly handle 1602 user cancel
      if (args.ErrorCode == (int)ErrorCode.ERROR_INSTALL_USEREXIT)
      {
        // 1602 is answered with Ok here and never reaches the dialog or the error panel.
        args.Result = Result.Ok;
        return;
      }

      var errorMessageRetriever = new ErrorMessageRetriever();
      // The UI hint selects the button set, and the message text is built from the code, the
      // engine's message and the extra data.
      var msgBoxButtonsType = errorMessageRetriever.GetMessageBoxButtonsForUIHint(args.UIHint);
      var message = errorMessageRetriever.GetErrorMessageForErrorCode(args.ErrorCode, args.ErrorMessage, args.Data);

      // A dialog appears only when the engine offers more than OK and UI is shown. Otherwise the
      // error goes to the error panel, and args.Result is not changed.
      if (msgBoxButtonsType != MessageBoxButtons.OK && !_isQuietInstall)
      {
        DialogResult result = DialogResult.None;
        // Invoke blocks the engine thread until the user answers, because the answer has to be in
        // args.Result before OnError returns.
        _window.Dispatcher.Invoke(() =>
        {
          // NativeWindow wraps the WPF window's handle so the WinForms message box has it as
          // owner. ReleaseHandle detaches the wrapper afterwards without destroying the window.
          var wind32Window = new NativeWindow();
          wind32Window.AssignHandle(new WindowInteropHelper(_window).Handle);
          result = System.Windows.Forms.MessageBox.Show(wind32Window, message, "ObsaDex Camtasia 2025", msgBoxButtonsType, MessageBoxIcon.Error);
          wind32Window.ReleaseHandle();
        });

        args.Result = errorMessageRetriever.GetWixResultForDialogResult(result);
      }
      else
      {
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             _window.HasError = true;
                                             // Formats the raw error code, not its low 16 bits.
                                             _window.ViewModel.ErrorMessageVM.ErrorCode = string.Format(Resources.ErrorMessageDialog_ErrorTextBlock, args.ErrorCode);
                                             _window.ViewModel.ErrorMessageVM.ErrorMessage = message;
                                             _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                                           }));
      }
    }

    /// <summary>
    /// Queues a UI update only when the overall percentage changes, so repeated reports of the same
    /// value add no dispatcher work. The stored value and the cancel answer are updated on every
    /// report.
    /// </summary>
    protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
    {
      if (!_window.HasError && args.OverallPercentage != _currentProgress)
      {
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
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
    /// Quiet runs answer Ok without a prompt. With UI, the engine thread waits in Invoke on the
    /// modal dialog.
    /// </summary>
    protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
    {
      if (_isQuietInstall)
      {
        args.Result = Result.Ok;
        return;
      }

      _window.Dispatcher.Invoke(DispatcherPriority.Normal,
                                new ThreadStart(
                                    delegate
                                    {
                                      var window = new FilesInUseWindow(this, args.Files);
                                      if (true == window.ShowDialog())
                                      {

                                        // A confirmed dialog with the Restart option gives Ok and
                                        // any other option gives Ignore; a dialog not closed with
                                        // true gives Cancel.
                                        args.Result = window.FilesInUseOptionSelected == FilesInUseOption.Restart ? Result.Ok : Result.Ignore;
                                      }
                                      else
                                      {
                                        args.Result = Result.Cancel;
                                      }
                                    }));
    }

    /// <summary>
    /// A non-negative plan status starts Apply with the parent handle chosen in RunSingleInstance.
    /// A failed plan quits with ERROR_SUCCESS as the exit code.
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
      var packageId = args.PackageId;
      // Only want to react to the Camtasia Studio package.
      if (packageId.StartsWith("CamtasiaStudioInstallerx64", StringComparison.Ordinal))
      {
        // Only Install and Modify override features; Repair, Uninstall and other states keep the
        // engine's planned feature states.
        var boostrapperState = GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE");
        if ((string.Compare(boostrapperState, "Install") == 0 ||
             string.Compare(boostrapperState, "Modify") == 0))
        {
          // Every feature of the main package is forced to Local. Options_PPAddin is then set to
          // Absent when TSC_FEATURE_POWER_POINT_ADD_IN is "0".
          args.State = FeatureState.Local;

          if (args.FeatureId == "Options_PPAddin" && !IsPowerPointFeatureEnabled())
          {
            args.State = FeatureState.Absent;
          }
        }
      }

      base.OnPlanMsiFeature(args);
    }

    protected override void OnProgress(ProgressEventArgs args)
    {
      // Handing back the window's cancel flag on every progress callback lets a cancel request
      // stop the engine.
      args.Cancel = _window.IsCancelling;

      base.OnProgress(args);
    }

    protected override void OnCacheAcquireResolving(CacheAcquireResolvingEventArgs args)
    {
      args.Cancel = _window.IsCancelling;

      base.OnCacheAcquireResolving(args);
    }

    /// <summary>
    /// Unlike most handlers here, this one and the next do not call the base method; they only set
    /// Cancel.
    /// </summary>
    protected override void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
    {
      args.Cancel = _window.IsCancelling;
    }

    protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
    {
      args.Cancel = _window.IsCancelling;
    }

    protected override void OnCachePackageComplete(CachePackageCompleteEventArgs args)
    {
      // The check below needs a non-empty WixBundleOriginalSource; an unset variable becomes an
      // empty string and skips it.
      var originalSource = engine.ContainsVariable(NeverTranslateClass.NeverTranslate(@"WixBundleOriginalSource")) ? engine.GetVariableString(NeverTranslateClass.NeverTranslate(@"WixBundleOriginalSource")) : string.Empty;

      // Shows a missing-source error only when caching failed with file not found (low 16 bits =
      // 2) and the original source path no longer exists on disk. The path goes into the message.
      if ((HRESULT_CODE(args.Status) == (int)ErrorCode.ERROR_FILE_NOT_FOUND)
          && !string.IsNullOrEmpty(originalSource)
          && !File.Exists(originalSource))
      {
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             if (_window.HasError == false)
                                             {
                                               _window.ViewModel.ErrorMessageVM.ErrorCode = Resources.ErrorMessageDialog_GenericErrorTextBlock;
                                               _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_OriginalSourceMissing, originalSource);
                                               _window.HasError = true;
                                               _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
                                             }
                                           }));
      }


      // Set to NONE in every case, so this handler never asks the engine for a follow-up action.
      args.Action = BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION.BOOTSTRAPPER_CACHEPACKAGECOMPLETE_ACTION_NONE;
    }

    protected override void OnShutdown(ShutdownEventArgs args)
    {
      // RestartOnExit, set through SetShouldRestartOnExit, turns shutdown into a restart;
      // otherwise the engine's action is kept.
      args.Action = RestartOnExit ? BOOTSTRAPPER_SHUTDOWN_ACTION.BOOTSTRAPPER_SHUTDOWN_ACTION_RESTART : args.Action;

      base.OnShutdown(args);
    }

    public string GetString(string stringName)
    {
      // Returns null when there is no engine or the variable is undefined. The getters below rely
      // on this for their defaults.
      return engine != null && engine.ContainsVariable(stringName) ? engine.GetVariableString(stringName) : null;
    }

    public void SetString(string stringName, string value)
    {
      if (engine != null)
      {
        engine.SetVariableString(stringName, value, false);
      }
    }

    /// <summary>
    /// This and the next three methods only start planning; OnPlanComplete continues with Apply or
    /// Quit.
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
      // Returns whatever the window's cancel prompt reports.
      return _window.ShowCancelWindow();
    }

    /// <summary>
    /// Stores the helper's count of blocking processes in the view model and switches to the
    /// CSIsRunning screen when the count is nonzero. Returns true while any are found.
    /// </summary>
    public bool CheckCamtasiaRunning()
    {
      _window.ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();
      if (_window.ViewModel.CSIsRunningVM.BlockingApplications != 0)
      {
        _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                       new ThreadStart(
                                           delegate
                                           {
                                             _window.ViewModel.CurrentInstallState = InstallState.CSIsRunning;
                                           }));
      }
      return _window.ViewModel.CSIsRunningVM.BlockingApplications != 0;
    }

    /// <summary>
    /// Tells the engine to quit, frees the hidden Form, and shuts down the window's dispatcher,
    /// which ends Dispatcher.Run in RunSingleInstance. Without a window, the calling thread's
    /// dispatcher is shut down instead.
    /// </summary>
    public void Quit(int exitCode)
    {
      engine?.Quit(exitCode);
      _dummyWindow?.Dispose();
      (_window?.Dispatcher ?? Dispatcher.CurrentDispatcher)?.InvokeShutdown();
    }

    public string DesiredProgramFilesPath()
    {
      return GetString("ProgramFiles6432Folder");
    }

    public void GetInstallationSize(ref long lInstallSize)
    {
      // Reports the size through the ref argument, taken from the bundle data loaded in Run.
      lInstallSize = _bootstrapperApplicationData.GetInstallationSize();
    }

    public bool IsPowerPointFeatureEnabled()
    {
      // Enabled unless the variable is exactly "0". An unset variable gives null, which is unequal
      // to "0", so the feature counts as enabled.
      return string.Compare(GetString("TSC_FEATURE_POWER_POINT_ADD_IN"), NeverTranslateClass.NeverTranslate("0")) != 0;
    }

    public void SetPowerPointFeatureEnabled(bool enabled)
    {
      SetString("TSC_FEATURE_POWER_POINT_ADD_IN", enabled ? NeverTranslateClass.NeverTranslate("1") : NeverTranslateClass.NeverTranslate("0"));
    }

    public void SetInstallLanguage(CultureInfo language)
    {
      SetString("TSC_LANG", language.ThreeLetterWindowsLanguageName);
    }

    public string GetInstallDir()
    {
      // FormatString expands bundle variable references inside the stored INSTALLDIR value.
      return engine.FormatString(GetString("INSTALLDIR"));
    }

    public void SetInstallDir(string installLocation)
    {
      SetString("INSTALLDIR", installLocation);
    }

    public bool GetCreateDesktopShortcut()
    {
      // Only exactly "1" means true; an unset variable or any other value gives false. The same
      // rule holds for the start-now and media-library getters.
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

    public bool GetKeepUserData()
    {
      // The opposite default to the getters above: only "0" means false, so an unset variable
      // keeps user data.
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
    /// The default is TSC_INST_PP_ADDIN == "1". For an installed package with a detected
    /// Options_PPAddin state, that state wins: Local gives enabled even when TSC_INST_PP_ADDIN is
    /// "0", and Absent gives disabled. The result is stored where OnPlanMsiFeature reads it.
    /// </summary>
    private void InitializeCamtasiaFeatureStates(bool installed)
    {
      var enabled = GetString("TSC_INST_PP_ADDIN") == NeverTranslateClass.NeverTranslate("1");
      if (installed && _detectedCamtasiaFeatureStates.TryGetValue("Options_PPAddin", out var enabledState))
      {
        enabled = enabledState != FeatureState.Absent;
      }
      SetPowerPointFeatureEnabled(enabled);
    }

    /// <summary>
    /// Stops at the first condition the engine evaluates as false. With UI, its message is
    /// localized, formatted and shown as an error; quiet runs log it and quit with 1. An empty
    /// condition list passes.
    /// </summary>
    private bool VerifyLaunchConditions()
    {
      foreach (var condition in _bootstrapperApplicationData.LaunchConditions)
      {
        if (!engine.EvaluateCondition(condition.Condition))
        {

          if (!_isQuietInstall)
          {
            _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                           new ThreadStart(
                                               delegate
                                               {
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

    private bool VerifyExistingVersion()
    {
      // Compares the running bundle's WixBundleVersion with a detected related version. If either
      // is missing, there is nothing to compare and the check passes.
      var existingVersionString = engine.ContainsVariable("WixBundleVersion") ? engine.GetVariableString("WixBundleVersion") : string.Empty;
      // The text is normalized by UpgradeUtil before it is parsed into a Version.
      var existingVersion = string.IsNullOrEmpty(existingVersionString) ? null : new Version(UpgradeUtil.NormalizeVersion(existingVersionString));
      if (existingVersion == null)
      {
        return true;
      }

      // A related bundle version takes precedence over a related MSI version.
      var detectedVersion = _detectedRelatedBundle ?? _detectedRelatedMSI;
      if (detectedVersion == null)
      {
        return true;
      }

      // A silent-release pairing blocks any action and asks the user to uninstall the detected
      // major.minor version first.
      if (UpgradeUtil.IsSilentRelease(detectedVersion, existingVersion))
      {
        if (!_isQuietInstall)
        {
          _window.Dispatcher.BeginInvoke(
              DispatcherPriority.Background,
              new ThreadStart(() =>
              {
                _window.HasError = true;
                _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_UninstallRequiredTextBlock, UpgradeUtil.GetMajorMinorVersionString(detectedVersion), "Camtasia");
                _window.ViewModel.CurrentInstallState = InstallState.ErrorMessage;
              }));
        }
        else
        {
          engine.Log(LogLevel.Verbose,
                     NeverTranslateClass.NeverTranslate(
                         $"#@# Incompatible existing version detected: WixBundleVersion: {existingVersionString}, Detected Version: {detectedVersion} #@#"));
          Quit(1);
        }

        return false;
      }

      // A downgrade blocks only the Install action; Modify, Repair and Uninstall are allowed.
      if (Command.Action == LaunchAction.Install && UpgradeUtil.IsDowngrade(detectedVersion, existingVersion))
      {
        if (!_isQuietInstall)
        {
          _window.Dispatcher.BeginInvoke(
              DispatcherPriority.Background,
              new ThreadStart(() =>
              {
                _window.HasError = true;
                _window.ViewModel.ErrorMessageVM.ErrorMessage = string.Format(Resources.ErrorMessageDialog_Downgrade, "Camtasia 2025");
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

    private bool VerifyBlockingApplications()
    {
      bool blockingApplicationDetected = false;
      // A synchronous read on the UI thread. It is queued at Background after
      // InitializeUIBasedOnProperties queued Initialize at the same priority, so it runs after
      // Initialize has finished.
      _window.Dispatcher.Invoke(DispatcherPriority.Background,
                                     new ThreadStart(
                                         delegate
                                         {
                                           blockingApplicationDetected = _window.ViewModel.CSIsRunningVM.BlockingApplications != 0;
                                         }));

      if (blockingApplicationDetected)
      {
        if (!_isQuietInstall)
        {
          _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                         new ThreadStart(
                                             delegate
                                             {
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

    private void ParseCommandLineArgs()
    {
      // Supplies the bundle's list of overridable variables, so only those can be set from the
      // command line.
      var bootStrapperApplicationData = new WixToolset.Mba.Core.BootstrapperApplicationData();
      var command = Command.ParseCommandLine();
      command.SetOverridableVariables(bootStrapperApplicationData.Bundle.OverridableVariables, engine);
      foreach (var arg in command.UnknownCommandLineArgs)
      {
        // Unknown arguments are only logged, not rejected.
        engine.Log(LogLevel.Verbose, NeverTranslateClass.NeverTranslate("#@# Ignoring unknown argument: " + arg + " #@#"));
      }
      // The key match is case-sensitive. When TSC_LANG is absent, FirstOrDefault yields a default
      // pair, so CommandLineLang is null.
      CommandLineLang = command.Variables.FirstOrDefault(a => a.Key.Equals("TSC_LANG")).Value;
    }

    private void InitializeUIBasedOnProperties()
    {
      // Only queues the view model's Initialize on the UI thread and returns at once.
      _window.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                     new ThreadStart(
                                         delegate
                                         {
                                           _window.ViewModel.Initialize();
                                         }));
    }

    /// <summary>
    /// Set once in the constructor. Its Display value decides quiet mode, and its Action drives the
    /// state mapping and downgrade check.
    /// </summary>
    public IBootstrapperCommand Command { get; private set; }

    /// <summary>
    /// Holds the apply status, or 1 when another install already holds the mutex.
    /// </summary>
    public int ExitCode { get; set; }

    /// <summary>
    /// Set from the apply result in OnApplyComplete.
    /// </summary>
    public bool IsRestartRequired { get; set; }

    /// <summary>
    /// Read by OnShutdown to request a restart.
    /// </summary>
    public bool RestartOnExit { get; set; }

    public string CommandLineLang { get; set; }

    /// <summary>
    /// Win32 and Windows Installer result codes, compared with the low 16 bits of engine statuses;
    /// 1641 and 3010 are success codes that involve a reboot.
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
  }
}
