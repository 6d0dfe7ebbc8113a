using System.Windows;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Reads and moves the mouse cursor, in device pixels of the virtual screen.
    /// </summary>
    public static class MouseUtils
    {
        public static Point GetMousePosition()
        {
            User32.GetCursorPos(out POINT pt);
            return new Point(pt.X, pt.Y);
        }

        /// <summary>
        /// Moves the cursor to <paramref name="position"/>, rounded to whole pixels.
        /// </summary>
        public static void SetMousePosition(Point position)
        {
            User32.SetCursorPos((int)System.Math.Round(position.X), (int)System.Math.Round(position.Y));
        }
    }
}
