using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObsaDex.WinForms
{
    /// <summary>
    /// The screens as Windows Forms reports them.
    /// </summary>
    public static class ScreenHelper
    {
        /// <summary>
        /// The number of screens.
        /// </summary>
        public static int GetNumberOfMonitors()
        {
            return System.Windows.Forms.Screen.AllScreens.Length;
        }

        /// <summary>
        /// Each screen's bounds in pixels.
        /// </summary>
        public static IEnumerable<Rect> GetScreenBounds()
        {
            return System.Windows.Forms.Screen.AllScreens
                .Select(screen => new Rect(screen.Bounds.X, screen.Bounds.Y, screen.Bounds.Width, screen.Bounds.Height))
                .ToList();
        }
    }
}
