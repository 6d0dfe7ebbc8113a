/*
 * Exposes instance methods that forward straight to the NativeMethods static calls for window
 * placement, window moving and free disk space. Callers can then depend on an interface instead of
 * static native calls.
 */
using System;

namespace SharedManagedTypes.Native
{
    public class NativeMethodsWrapper : INativeMethodsWrapper
    {
        public bool GetWindowPlacement(IntPtr hwnd, out WINDOWPLACEMENT windowPlacement)
        {
            return NativeMethods.GetWindowPlacement(hwnd, out windowPlacement);
        }

        public bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint)
        {
            return NativeMethods.MoveWindow(hwnd, x, y, width, height, repaint);
        }

        public bool SetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT windowPlacement)
        {
            return NativeMethods.SetWindowPlacement(hwnd, ref windowPlacement);
        }

        /// <summary>
        /// Passes the bool result and the three out values through unchanged: bytes free to the
        /// caller, total bytes, and total free bytes for the volume holding the named directory.
        /// </summary>
        public bool GetDiskFreeSpaceEx(string lpDirectoryName,
                                       out ulong lpFreeBytesAvailable,
                                       out ulong lpTotalNumberOfBytes,
                                       out ulong lpTotalNumberOfFreeBytes)
        {
            return NativeMethods.GetDiskFreeSpaceEx(
                lpDirectoryName,
                out lpFreeBytesAvailable,
                out lpTotalNumberOfBytes,
                out lpTotalNumberOfFreeBytes);
        }
    }
}
