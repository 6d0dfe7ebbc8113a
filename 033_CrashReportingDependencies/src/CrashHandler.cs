/*
 * Wraps a native crash handler handle: the constructor creates it with a managed callback,
 * Initialize configures it, PreventNextDump forwards to it, and Dispose or the finalizer destroys
 * it. When native code asks for feedback, the callback raises GetCrashFeedback and passes the
 * subscriber's choices back.
 */
using System.Runtime.InteropServices;

namespace CrashReportingDependencies
{
    public sealed class CrashHandler : ICrashHandler
    {
        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code may still call through
        /// the function pointer made from it.
        /// </summary>
        private readonly CrashReportingNativeMethods.GetCrashFeedbackCallback _getCrashFeedbackCallback;

        private nint _nativeCrashHandler;
        private bool _disposed;

        public CrashHandler()
        {
            _getCrashFeedbackCallback = OnGetCrashFeedback;
            _nativeCrashHandler = CrashReportingNativeMethods.CrashReportingNative_CreateCrashHandler(_getCrashFeedbackCallback);
            if (_nativeCrashHandler == nint.Zero)
            {
                throw new InvalidOperationException("Failed to create native crash handler.");
            }
        }

        public event EventHandler<GetCrashFeedbackEventArgs>? GetCrashFeedback;

        public void Initialize(string nativeCrashDirectory, string submissionToken)
        {
            ThrowIfDisposed();
            ArgumentNullException.ThrowIfNull(nativeCrashDirectory);
            ArgumentNullException.ThrowIfNull(submissionToken);

            if (!CrashReportingNativeMethods.CrashReportingNative_InitializeCrashHandler(_nativeCrashHandler, nativeCrashDirectory, submissionToken))
            {
                throw new InvalidOperationException("Failed to initialize native crash handler.");
            }
        }

        public void PreventNextDump()
        {
            ThrowIfDisposed();

            CrashReportingNativeMethods.CrashReportingNative_PreventNextDump(_nativeCrashHandler);
        }

        public void Dispose()
        {
            // Repeat calls return here, so the handle is destroyed at most once.
            if (_disposed)
            {
                return;
            }

            if (_nativeCrashHandler != nint.Zero)
            {
                CrashReportingNativeMethods.CrashReportingNative_DestroyCrashHandler(_nativeCrashHandler);
                _nativeCrashHandler = nint.Zero;
            }

            _disposed = true;
            GC.SuppressFinalize(this);
        }

        ~CrashHandler()
        {
            Dispose();
        }

        private void OnGetCrashFeedback(ref bool sendCrash, out nint comments)
        {
            comments = nint.Zero;

            // Subscribers start from the native sendCrash value and an empty comment, so with no
            // subscriber sendCrash is unchanged and an empty string is still allocated.
            var eventArgs = new GetCrashFeedbackEventArgs { SendCrash = sendCrash, Comments = string.Empty };
            GetCrashFeedback?.Invoke(this, eventArgs);
            sendCrash = eventArgs.SendCrash;

            // Only a handler that sets Comments to null leaves the pointer zero; otherwise the
            // text is copied into COM task memory as UTF-16.
            if (eventArgs.Comments is not null)
            {
                comments = Marshal.StringToCoTaskMemUni(eventArgs.Comments);
            }
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(CrashHandler));
            }
        }
    }
}
