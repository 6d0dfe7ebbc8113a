/*
 * Pairs an owning native handle with the window title, process path and window handle. Disposing
 * it disposes the native handle once, and later calls do nothing.
 */
using System;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <remarks>Since this class does not know the details behind the memory pointed to by NativeHandle,
    /// it should only be used for equality testing.</remarks>
    public class WindowInformation : IDisposable
    {
        private bool _isDisposed;

        public INativeHandle NativeHandle { get; }

        public string Title { get; }

        public string ProcessPath { get; }

        public IntPtr WindowHandle { get; }

        public WindowInformation(INativeHandle nativeHandle, string title, string processPath, IntPtr windowHandle)
        {
            // A null handle is rejected here, so every instance owns a handle to release.
            NativeHandle = nativeHandle ?? throw new ArgumentNullException(nameof(nativeHandle));
            Title = title;
            ProcessPath = processPath;
            WindowHandle = windowHandle;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // The handle is disposed only on the Dispose() path. A false argument just sets the
            // flag.
            if (disposing)
            {
                NativeHandle?.Dispose();
            }

            _isDisposed = true;
        }

        #endregion
    }
}
