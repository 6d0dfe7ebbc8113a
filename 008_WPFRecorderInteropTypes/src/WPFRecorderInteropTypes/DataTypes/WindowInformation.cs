/*
 * Describes one window by title, process path and raw window handle, together with a native handle
 * object that it disposes along with itself. The constructor throws on a null native handle, while
 * the title and path may be null and the window handle zero. Dispose releases the native handle
 * only once: a repeat call finds the flag set and returns at once.
 */
using System;

namespace WPFRecorderInteropTypes.DataTypes
{
    public class WindowInformation:IDisposable
    {
        private bool _isDisposed;

        public INativeHandle NativeHandle { get; }
        public string Title { get; }
        public string ProcessPath { get; }
        public IntPtr WindowHandle { get; }


        public WindowInformation(INativeHandle nativeHandle, string title, string processPath, IntPtr windowHandle)
        {
            NativeHandle = nativeHandle ?? throw new ArgumentNullException(nameof(nativeHandle));
            Title = title;
            ProcessPath = processPath;
            WindowHandle = windowHandle;
        }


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

            if (disposing)
            {
                NativeHandle?.Dispose();
            }

            _isDisposed = true;
        }
    }
}
