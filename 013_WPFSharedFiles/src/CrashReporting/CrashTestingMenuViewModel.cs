/*
 * Backs a testing menu that deliberately triggers failures: a managed exception, crashes in native
 * code and native threads through the native crasher, an interop crash, an exception on a
 * background task and a 30-second hang. Each action is exposed as an ICommand created on first
 * access and cached in its backing field, so bindings keep getting the same instance. Every
 * command can always execute except the interop one, whose availability comes from the interop
 * crasher.
 */
using CrashReportingDependencies;
using NeverTranslateNS;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFSharedFiles.CrashReporting;

[ExcludeFromCodeCoverage(Justification = "We don't want to write tests that deliberately crash/fail visibly.")]
public class CrashTestingMenuViewModel: ViewModelBase
{
    private readonly INativeCrasher _nativeCrasher;
    private readonly IInteropCrasher _interopCrasher;

    /// <summary>
    /// Both crashers are required; a null argument throws at construction rather than when a
    /// command runs.
    /// </summary>
    public CrashTestingMenuViewModel(INativeCrasher nativeCrasher, IInteropCrasher interopCrasher)
    {
        _nativeCrasher = nativeCrasher ?? throw new ArgumentNullException(nameof(nativeCrasher));
        _interopCrasher = interopCrasher ?? throw new ArgumentNullException(nameof(interopCrasher));
    }

    private void CrashInManagedCode()
    {
        // A dedicated exception type lets these deliberate failures be told apart by type from
        // genuine ones.
        throw new IntentionalManagedException(NeverTranslateClass.NeverTranslate("Testing crash handling from managed code"));
    }

    private ICommand _CrashInManagedCodeCommand;
    public ICommand CrashInManagedCodeCommand
    {
        get
        {
            return _CrashInManagedCodeCommand ?? (_CrashInManagedCodeCommand = new RelayCommand(() => CrashInManagedCode(),
                                                () => { return true; }));
        }
    }

    private void CrashInNativeCode()
    {
        _nativeCrasher.NativeCrash();
    }

    private ICommand _CrashInNativeCodeCommand;
    public ICommand CrashInNativeCodeCommand
    {
        get
        {
            return _CrashInNativeCodeCommand ?? (_CrashInNativeCodeCommand = new RelayCommand(() => CrashInNativeCode(), () => { return true; }));
        }
    }

    private void CrashInNativeSTLThread()
    {
        _nativeCrasher.NativeSTLThreadCrash();
    }

    private ICommand _CrashInNativeSTLThreadCommand;
    public ICommand CrashInNativeSTLThreadCommand
    {
        get
        {
            return _CrashInNativeSTLThreadCommand
                    ?? (_CrashInNativeSTLThreadCommand = new RelayCommand(() => CrashInNativeSTLThread(), () => { return true; }));
        }
    }

    private void CrashInNativeWin32Thread()
    {
        _nativeCrasher.NativeWin32ThreadCrash();
    }

    private ICommand _CrashInNativeWin32ThreadCommand;
    public ICommand CrashInNativeWin32ThreadCommand
    {
        get
        {
            return _CrashInNativeWin32ThreadCommand
                    ?? (_CrashInNativeWin32ThreadCommand = new RelayCommand(() => CrashInNativeWin32Thread(), () => { return true; }));
        }
    }

    /// <summary>
    /// Read each time the interop command's can-execute check runs, so the entry follows the
    /// crasher's current setting.
    /// </summary>
    private bool IsInteropCrashEnabled()
    {
        return _interopCrasher.IsInteropCrashEnabled;
    }

    private void CrashInInteropCode()
    {
        _interopCrasher.InteropCrash();
    }

    private ICommand _CrashInInteropCodeCommand;
    public ICommand CrashInInteropCodeCommand
    {
        get
        {
            return _CrashInInteropCodeCommand ?? (_CrashInInteropCodeCommand = new RelayCommand(() => CrashInInteropCode(), IsInteropCrashEnabled));
        }
    }

    private void ThrowExceptionOnTask()
    {
        // The exception is captured in the returned task, which is neither awaited nor observed,
        // so it does not reach the calling thread.
        Task.Run(() =>
                 {
                    throw new IntentionalManagedException(NeverTranslateClass.NeverTranslate("Exception on Task should not cause a crash"));
                }
                );
    }

    private ICommand _ThrowExceptionOnTaskCommand;
    public ICommand ThrowExceptionOnTaskCommand
    {
        get
        {
            return _ThrowExceptionOnTaskCommand ?? (_ThrowExceptionOnTaskCommand = new RelayCommand(() => ThrowExceptionOnTask(),
                () => { return true; }));
        }
    }
    
    private void HangFor30Seconds()
    {
        // 30000 ms: blocks the thread that executes the command for 30 seconds; nothing here moves
        // the work off that thread.
        Thread.Sleep(30000);
    }

    private ICommand _HangFor30SecondsCommand;
    public ICommand HangFor30SecondsCommand
    {
        get
        {
            return _HangFor30SecondsCommand ?? (_HangFor30SecondsCommand = new RelayCommand(() => HangFor30Seconds(),
                () => { return true; }));
        }
    }
}
