/*
 * Converts between points and device pixels by one factor, the system DPI over 96, read once on
 * first use and shared by the scalar methods, the point and rectangle helpers and the two cached
 * transforms. Rectangles are converted corner by corner through the point helpers, so their width
 * and height scale with them.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace ObsaDex.Win32
{
    /// <summary>
    /// Converts between device pixels and points (1/96 inch) at the system DPI, which is the same across
    /// and down.
    /// </summary>
    public static class ScaleUI
    {
        /// <summary>
        /// Computed once on first use; e.g. 144 DPI gives 1.5, so 10 points become 15 pixels and 15
        /// pixels become 10 points.
        /// </summary>
        private static readonly Lazy<double> _scale = new Lazy<double>(() => User32.GetDpiForSystem() / 96d);
        /// <summary>
        /// Both transforms reuse the cached factor; the pixel-to-point one scales by its
        /// reciprocal, e.g. 1/1.5.
        /// </summary>
        private static readonly Lazy<Transform> _pointToPixelTransform = new Lazy<Transform>(() => Frozen(new ScaleTransform(_scale.Value, _scale.Value)));
        private static readonly Lazy<Transform> _pixelToPointTransform = new Lazy<Transform>(() => Frozen(new ScaleTransform(1 / _scale.Value, 1 / _scale.Value)));

        /// <summary>
        /// A frozen transform from points to device pixels.
        /// </summary>
        public static Transform PointToPixelTransform => _pointToPixelTransform.Value;

        /// <summary>
        /// A frozen transform from device pixels to points.
        /// </summary>
        public static Transform PixelToPointTransform => _pixelToPointTransform.Value;

        public static double ConvertPointToPixelX(double x) => x * _scale.Value;

        public static double ConvertPointToPixelY(double y) => y * _scale.Value;

        public static double ConvertPixelToPointX(double x) => x / _scale.Value;

        public static double ConvertPixelToPointY(double y) => y / _scale.Value;

        public static Point ConvertPointsToPixels(this Point pt)
        {
            return new Point(ConvertPointToPixelX(pt.X), ConvertPointToPixelY(pt.Y));
        }

        public static void ConvertPointsToPixels(ref Rect rc)
        {
            rc = new Rect(ConvertPointsToPixels(rc.TopLeft), ConvertPointsToPixels(rc.BottomRight));
        }

        public static void ConvertPixelsToPoints(ref Point pt)
        {
            pt = new Point(ConvertPixelToPointX(pt.X), ConvertPixelToPointY(pt.Y));
        }

        public static Rect ConvertPixelsToPoints(Rect rc)
        {
            Point topLeft = rc.TopLeft;
            Point bottomRight = rc.BottomRight;
            // The corners are copied to locals first because a property cannot be passed by ref.
            ConvertPixelsToPoints(ref topLeft);
            ConvertPixelsToPoints(ref bottomRight);
            return new Rect(topLeft, bottomRight);
        }

        /// <summary>
        /// Freezing makes the shared transform unchangeable, so no caller can alter it, and lets it
        /// be used from any thread.
        /// </summary>
        private static Transform Frozen(Transform transform)
        {
            transform.Freeze();
            return transform;
        }
    }
}
