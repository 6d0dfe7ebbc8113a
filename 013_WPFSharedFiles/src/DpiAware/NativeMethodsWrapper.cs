using System;
using ObsaDex.Win32;

namespace WPFSharedFiles.DpiAware
{
   /// <summary>
   /// A wrapper class for platform invokes. Abstracts a data access method for Monitor Dpi and Window Dpi.
   /// </summary>
   public class NativeMethodsWrapper : INativeMethodsWrapper
   {
      /// <summary>
      /// Retrieves the position of the mouse cursor in screen coordinates.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getcursorpos
      /// </summary>
      public bool GetCursorPos(out POINT point) => NativeMethods.GetCursorPos(out point);

      /// <summary>
      /// Detects the DPI of the Monitor that is displaying the selected point.
      /// https://learn.microsoft.com/en-us/windows/win32/api/shellscalingapi/nf-shellscalingapi-getdpiformonitor
      /// <br />
      /// The key point is that DPI_AWARENESS_CONTEXT_UNAWARE and DPI_AWARENESS_CONTEXT_SYSTEM_AWARE always 
      /// return the same reported DPI value, whereas DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE and 
      /// DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 have varying values depending on what monitor the app
      /// window is (most) in.If a thread is created without any specific awareness set, it inherits the
      /// DPI_AWARENESS setting of its creating process.
      /// </summary>
      public int GetDpiForMonitor(IntPtr hMonitor, int dpiType, out uint dpiX, out uint dpiY) => NativeMethods.GetDpiForMonitor(hMonitor, dpiType, out dpiX, out dpiY);

      /// <summary>
      /// Detects the DPI of the Display that the window was created on.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getdpiforwindow
      /// </summary>
      public uint GetDpiForWindow(IntPtr hwnd) => NativeMethods.GetDpiForWindow(hwnd);

      /// <summary>
      /// Returns a MONITORINFO struct containing the working area of the current monitor.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getmonitorinfoa
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-monitorinfo
      /// </summary>
      public bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi) => NativeMethods.GetMonitorInfo(hMonitor, ref lpmi);

      /// <summary>
      /// Retrieves the dimensions of the bounding rectangle of the specified window. 
      /// The dimensions are given in screen coordinates that are relative to the upper-left corner of the screen.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getwindowrect
      /// </summary>
      public bool GetWindowRect(IntPtr hwnd, out RECT rect) => NativeMethods.GetWindowRect(hwnd, out rect);

      /// <summary>
      /// Gets the Handle of the monitor on which the specified point is displayed.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-monitorfrompoint
      /// </summary>
      public IntPtr MonitorFromPoint(POINT point, MonitorOptions flags) => NativeMethods.MonitorFromPoint(point, flags);

      /// <summary>
      /// Moves the window to the specified Location and Size.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-setwindowpos
      /// </summary>
      public bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, int flags) => NativeMethods.SetWindowPos(hwnd, hwndInsertAfter, x, y, width, height, flags);

      /// <summary>
      /// Determines if the window is in a minimized state.
      /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-isiconic
      /// </summary>
      public bool IsIconic(IntPtr hwnd) => NativeMethods.IsIconic(hwnd);
   }
}
