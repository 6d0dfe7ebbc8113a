/*
 * Imports user32's AllowSetForegroundWindow, which lets the given process take the foreground; its
 * result is a four-byte Win32 BOOL.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.SendToEditor
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AllowSetForegroundWindow(
            [MarshalAs(UnmanagedType.I4)] int dwProcessId);
    }
}
