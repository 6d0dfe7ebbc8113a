using System;
using System.Windows;
using System.Windows.Interop;
using Screen = System.Windows.Forms.Screen;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Fits windows to the monitor they are on.
    /// </summary>
    public static class ScreenHelper
    {
        /// <summary>
        /// Shrinks the window to the working area of its monitor and moves it inside that area.
        /// </summary>
        public static void ResizeWindowToCurrentMonitorWorkingArea(Window window)
        {
            var workingArea = Screen.FromHandle(new WindowInteropHelper(window).Handle).WorkingArea;
            var dpi = window.GetDpiOfVisual();
            double left = workingArea.Left / dpi.DpiScaleX;
            double top = workingArea.Top / dpi.DpiScaleY;
            double width = workingArea.Width / dpi.DpiScaleX;
            double height = workingArea.Height / dpi.DpiScaleY;

            window.Width = Math.Min(window.Width, width);
            window.Height = Math.Min(window.Height, height);
            window.Left = Math.Max(left, Math.Min(window.Left, left + width - window.Width));
            window.Top = Math.Max(top, Math.Min(window.Top, top + height - window.Height));
        }
    }
}
