using System;
using System.Drawing;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    /// <summary>
    /// Sizes the recording region's frame so that it lies around the recorded rectangle, outside it.
    /// </summary>
    public static class RecordingRegionIndicatorSizer
    {
        /// <summary>
        /// Grows a rectangle in physical pixels on every side by a thickness in DIPs at the given
        /// DPI, rounded up to whole pixels; e.g. 3 DIPs at 150% grow each side by 5 pixels.
        /// </summary>
        public static Rectangle InflateAroundRectangle(Rectangle rectangle, DpiScale dpiScale, double thickness)
        {
            var inflated = rectangle;
            inflated.Inflate((int)Math.Ceiling(thickness * dpiScale.DpiScaleX), (int)Math.Ceiling(thickness * dpiScale.DpiScaleY));
            return inflated;
        }
    }
}
