/*
 * Declares P/Invoke signatures for user32 and shcore functions that read the cursor position,
 * monitor and window geometry, per-monitor and per-window DPI, and minimized state, and that move
 * or resize a window.
 */
using System;
using System.Runtime.InteropServices;
using ObsaDex.Win32;

namespace WPFSharedFiles.DpiAware
{
   /// <summary>
   /// The user32 and shcore calls that NativeMethodsWrapper and ScreenInfoHelper make.
   /// </summary>
   internal static class NativeMethods
   {
      /// <summary>
      /// Functions marshalled as Bool return a Win32 BOOL, where nonzero means success;
      /// GetDpiForMonitor instead returns an HRESULT, where zero means success.
      /// </summary>
      [DllImport("user32.dll")]
      [return: MarshalAs(UnmanagedType.Bool)]
      internal static extern bool GetCursorPos(out POINT point);

      [DllImport("shcore.dll")]
      internal static extern int GetDpiForMonitor(IntPtr hMonitor, int dpiType, out uint dpiX, out uint dpiY);

      [DllImport("user32.dll")]
      internal static extern uint GetDpiForWindow(IntPtr hwnd);

      /// <summary>
      /// CharSet.Auto selects the Unicode entry point. The caller must fill the cbSize field of
      /// MONITORINFO before passing it by ref.
      /// </summary>
      [DllImport("user32.dll", CharSet = CharSet.Auto)]
      [return: MarshalAs(UnmanagedType.Bool)]
      internal static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

      [DllImport("user32.dll")]
      [return: MarshalAs(UnmanagedType.Bool)]
      internal static extern bool GetWindowRect(IntPtr hwnd, out RECT rect);

      [DllImport("user32.dll")]
      internal static extern IntPtr MonitorFromPoint(POINT point, MonitorOptions flags);

      [DllImport("user32.dll")]
      internal static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions flags);

      /// <summary>
      /// flags is a raw bit mask of SWP_ values passed through unchanged, and hwndInsertAfter sets
      /// the z-order position.
      /// </summary>
      [DllImport("user32.dll")]
      [return: MarshalAs(UnmanagedType.Bool)]
      internal static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, int flags);

      [DllImport("user32.dll")]
      [return: MarshalAs(UnmanagedType.Bool)]
      internal static extern bool IsIconic(IntPtr hwnd);
   }
}
