using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Mouse position helpers as plain static methods, for callers that import this class with
    /// <c>using static</c>. The extension form is in <see cref="VisualPositionExtensionMethods"/>.
    /// </summary>
    public static class VisualExtensionMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct NativePoint
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out NativePoint point);

        /// <summary>
        /// Returns the mouse position relative to <paramref name="visual"/>, in its device-independent
        /// units. The cursor is read from the system rather than from WPF's mouse state, so the
        /// position is current during a drag and drop as well. A visual that is not shown on screen
        /// falls back to WPF's mouse position.
        /// </summary>
        public static Point GetRelativeMousePosition(Visual visual)
        {
            if (visual == null)
            {
                throw new ArgumentNullException(nameof(visual));
            }

            if (PresentationSource.FromVisual(visual) != null && GetCursorPos(out NativePoint cursor))
            {
                return visual.PointFromScreen(new Point(cursor.X, cursor.Y));
            }

            return visual is IInputElement inputElement ? Mouse.GetPosition(inputElement) : new Point();
        }
    }
}
