using System;

namespace SharedManagedTypes.Native
{
    /// <summary>
    /// Seam over the native window placement and disk space calls, so callers can be given another
    /// implementation.
    /// </summary>
    public interface INativeMethodsWrapper
    {
        bool GetWindowPlacement(IntPtr hwnd, out WINDOWPLACEMENT windowPlacement);
        bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool repaint);
        bool SetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT windowPlacement);
        bool GetDiskFreeSpaceEx(string lpDirectoryName,
                                out ulong lpFreeBytesAvailable,
                                out ulong lpTotalNumberOfBytes,
                                out ulong lpTotalNumberOfFreeBytes);
    }
}
