using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using MonitorAware.MonitorAware.Models;

namespace MonitorAware.Models
{
    /// <summary>
    /// Finds the DPI of the monitor under a point or a rectangle, and the scale it gives.
    /// </summary>
    public static class DpiChecker
    {
        private const double DefaultDpi = 96;
        private const int MONITOR_DEFAULTTONULL = 0;
        private const int MONITOR_DEFAULTTONEAREST = 2;
        private const int MDT_EFFECTIVE_DPI = 0;

        /// <summary>
        /// The DPI of the monitor under a point of the element, or null when the element is not
        /// shown or no monitor is there.
        /// </summary>
        public static Dpi? GetDpiFromElementPoint(Visual element, Point point)
        {
            if (element == null || PresentationSource.FromVisual(element) == null)
            {
                return null;
            }

            var screenPoint = element.PointToScreen(point);
            var monitor = MonitorFromPoint(new POINT { X = (int)screenPoint.X, Y = (int)screenPoint.Y }, MONITOR_DEFAULTTONULL);
            return GetDpiForMonitor(monitor);
        }

        /// <summary>
        /// The DPI of the monitor nearest a point in screen pixels; 96 when it cannot be read.
        /// </summary>
        public static Dpi GetDpiFromPoint(Point point)
        {
            var monitor = MonitorFromPoint(new POINT { X = (int)point.X, Y = (int)point.Y }, MONITOR_DEFAULTTONEAREST);
            return GetDpiForMonitor(monitor) ?? new Dpi(DefaultDpi, DefaultDpi);
        }

        /// <summary>
        /// The DPI of the monitor that holds most of a rectangle in screen pixels; 96 when it
        /// cannot be read.
        /// </summary>
        public static Dpi GetDpiFromRect(Rect rect)
        {
            var nativeRect = new RECT { Left = (int)rect.Left, Top = (int)rect.Top, Right = (int)rect.Right, Bottom = (int)rect.Bottom };
            return GetDpiForMonitor(MonitorFromRect(ref nativeRect, MONITOR_DEFAULTTONEAREST)) ?? new Dpi(DefaultDpi, DefaultDpi);
        }

        /// <summary>
        /// The scale a monitor's DPI gives, e.g. 1.5 at 144 DPI.
        /// </summary>
        public static Scale GetScaleFromMonitorDpi(Dpi dpi)
        {
            return new Scale(dpi.X / DefaultDpi, dpi.Y / DefaultDpi);
        }

        private static Dpi? GetDpiForMonitor(IntPtr monitor)
        {
            if (monitor == IntPtr.Zero || GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out var dpiX, out var dpiY) != 0)
            {
                return null;
            }

            return new Dpi(dpiX, dpiY);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(POINT pt, int flags);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromRect(ref RECT rect, int flags);

        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr monitor, int dpiType, out uint dpiX, out uint dpiY);
    }
}
