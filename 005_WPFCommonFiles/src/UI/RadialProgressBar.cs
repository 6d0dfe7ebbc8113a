/*
 * Draws a ring-shaped progress arc as a Shape whose geometry is rebuilt from ProgressValue,
 * Maximum, the render size and StrokeThickness. A change to either dependency property invalidates
 * the visual, so WPF reads DefiningGeometry again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonFiles.UI
{
    [ExcludeFromCodeCoverage]
    public class RadialProgressBar : Shape
    {
        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Both properties default to 0.0 and share one change callback.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register(nameof(ProgressValue), typeof(double), typeof(RadialProgressBar),
                new PropertyMetadata(0.0, OnAnglesChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RadialProgressBar),
                new PropertyMetadata(0.0, OnAnglesChanged));

        private static void OnAnglesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is RadialProgressBar progressBar) {
                progressBar.InvalidateVisual();
            }
        }

        protected override Geometry DefiningGeometry {
            get { return GetRadialGeometry(); }
        }

        private Geometry GetRadialGeometry() {
            // Start drawing from the top
            double startAngle = 90;

            // Stop just short of Maximum so a full circle still has distinct start and end points
            double endAngle = (360 * Math.Min(ProgressValue, Maximum - 0.01) / Maximum) + startAngle;

            Point startPoint = GetPointAtAngle(startAngle);
            Point endPoint = GetPointAtAngle(endAngle);
            // The radius is clamped at zero, so a control thinner than its stroke still yields a
            // valid arc size.
            Size arcRadius = new Size(Math.Max(0, (RenderSize.Width - StrokeThickness) / 2), Math.Max(0, (RenderSize.Height - StrokeThickness) / 2));

            // Sweeps over 180 degrees need the large-arc flag. Otherwise ArcTo would take the
            // short way between the same two points.
            bool largeArc = Math.Abs(endAngle - startAngle) > 180;

            StreamGeometry geometry = new StreamGeometry();
            using (var ctx = geometry.Open()) {
                // Set the point for the context to begin at
                ctx.BeginFigure(endPoint, isFilled: false, isClosed: false);

                // Draw an arc around the UIElement
                ctx.ArcTo(
                    point: startPoint,
                    size: arcRadius,
                    rotationAngle: 0,
                    isLargeArc: largeArc,
                    sweepDirection: SweepDirection.Clockwise,
                    isStroked: true,
                    isSmoothJoin: false);
            }

            // Offset the geometry so the portion drawn outside the RenderSize
            // falls into view
            geometry.Transform = new TranslateTransform(StrokeThickness / 2, StrokeThickness / 2);
            return geometry;
        }

        /// <summary>
        /// Since y grows downward, subtracting the sine puts 90 degrees at the top. With Width 100
        /// and StrokeThickness 10, radius 45 gives (45, 0), which becomes (50, 5) after the
        /// translate.
        /// </summary>
        private Point GetPointAtAngle(double angle) {
            double radians = angle * (Math.PI / 180); // Convert from degrees to radians

            double arcRadiusX = (RenderSize.Width - StrokeThickness) / 2;
            double arcRadiusY = (RenderSize.Height - StrokeThickness) / 2;
            double x = arcRadiusX + (arcRadiusX * Math.Cos(radians));
            double y = arcRadiusY - (arcRadiusY * Math.Sin(radians));

            return new Point(x, y);
        }
    }
}
