/*
 * Finds the monitor nearest a WPF window and returns that monitor's full bounds as a Rect.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WPFSharedFiles.DpiAware
{
   public static class ScreenInfoHelper
   {
      public static Rect ScreenFromWindow(Window window)
      {
         var helper = new WindowInteropHelper(window);
         IntPtr monitor = NativeMethods.MonitorFromWindow(helper.Handle, MonitorOptions.MONITOR_DEFAULTTONEAREST);
         var parameter = new MONITORINFO();
         // GetMonitorInfo requires cbSize to be set before the call.
         parameter.cbSize = Marshal.SizeOf(parameter);
         NativeMethods.GetMonitorInfo(monitor, ref parameter);

         // RECT edges become x, y, width, height; Left 1920, Right 3840 gives width 1920.
         return new Rect(parameter.rcMonitor.Left, parameter.rcMonitor.Top, parameter.rcMonitor.Right - parameter.rcMonitor.Left, parameter.rcMonitor.Bottom - parameter.rcMonitor.Top);
      }
   }
}
