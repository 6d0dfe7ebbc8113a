using System;

namespace ObsaDex.Win32
{
    /// <summary>
    /// The special handles that <see cref="User32.SetWindowPos"/> takes as the window to insert after.
    /// </summary>
    public static class SetWindowPosInsertAfter
    {
        public static readonly IntPtr HWND_TOP = new IntPtr(0);
        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
    }
}
