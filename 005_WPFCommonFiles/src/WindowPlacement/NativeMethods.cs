/*
 * P/Invoke bindings to user32.dll that get, set and move a window's position, each returning the
 * Win32 success flag.
 */
using System;
using System.Runtime.InteropServices;

namespace WPFCommonFiles.WindowPlacement
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The In attribute on this ref parameter marshals the struct only into native code, not
        /// back out.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPlacement(IntPtr hwnd,
            [In] ref WINDOWPLACEMENT windowPlacement);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hwnd,
            out WINDOWPLACEMENT windowPlacement);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hwnd,
            int x, int y, int width,
            int height, bool repaint);
    }
}
