/*
 * Interface over Win32 window, cursor and monitor functions, plus the structs and enums they need.
 * DPI-aware placement code uses it to read window rectangles, DPI values and monitor areas.
 */
using System;
using ObsaDex.Win32;
using System.Runtime.InteropServices;

namespace WPFSharedFiles.DpiAware
{
    public interface INativeMethodsWrapper
    {
        bool GetWindowRect(IntPtr hwnd, out RECT rect);
        uint GetDpiForWindow(IntPtr hwnd);
        int GetDpiForMonitor(IntPtr hMonitor, int dpiType, out uint dpiX, out uint dpiY);
        bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, int flags);
        bool GetCursorPos(out POINT point);
        IntPtr MonitorFromPoint(POINT point, MonitorOptions flags);
        bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);
        bool IsIconic(IntPtr hwnd);
    }

    /// <summary>
    /// Sequential layout follows the native MONITORINFO layout. Win32 requires cbSize to hold the
    /// struct size before GetMonitorInfo is called.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MONITORINFO
    {
        public int cbSize;
        public RECT rcMonitor;
        public RECT rcWork;
        public int dwFlags;
    }

    public enum MonitorOptions : int
    {
        /// <summary>
        /// These are the Win32 MonitorFromPoint flags; they choose null, the primary monitor or the
        /// nearest monitor for a point that lies on no monitor.
        /// </summary>
        MONITOR_DEFAULTTONULL = 0,
        MONITOR_DEFAULTTOPRIMARY = 1,
        MONITOR_DEFAULTTONEAREST = 2
    }

    public enum MonitorDpiType
    {
        /// <summary>
        /// These values match the Win32 DPI types passed as dpiType to GetDpiForMonitor.
        /// </summary>
        MDT_DEFAULT = 0,
        MDT_ANGULAR_DPI = 1,
        MDT_RAW_DPI = 2
    }
}
