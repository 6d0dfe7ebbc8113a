using System;

namespace WPFCamtasia.MessageHook
{
    /// <summary>
    /// C# isn't supposed to use #define and #if statements, but it is supposed to be able to do conditional class functions.
    /// That isn't what we're doing, that's C++.
    /// So we use an interface to abstract the Windows message hook for testing.
    /// </summary>
    public interface IMessageHook
    {
        /// <summary>
        /// Has the same shape as a WPF HwndSource hook; set handled to true to stop further
        /// processing of the message.
        /// </summary>
        IntPtr HookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled);
    }
}
