/*
 * Declares the Win32 calls the shared code uses: reading and restoring a window's placement,
 * moving and resizing a window, and asking for the free and total disk space at a directory. Each
 * call returns a success flag. Only GetDiskFreeSpaceEx records the last error, and it passes its
 * path as Unicode.
 */
using System;
using System.Runtime.InteropServices;

namespace SharedManagedTypes.Native
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The struct's length field must be set to its own size before this call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPlacement(IntPtr hwnd, [In] ref WINDOWPLACEMENT windowPlacement);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hwnd, out WINDOWPLACEMENT windowPlacement);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
                                                     out ulong lpFreeBytesAvailable,
                                                     out ulong lpTotalNumberOfBytes,
                                                     out ulong lpTotalNumberOfFreeBytes);
    }
}
