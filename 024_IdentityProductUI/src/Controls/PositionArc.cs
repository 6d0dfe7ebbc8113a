using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using NeverTranslateNS;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Draws a clockwise progress ring that starts at the top, with Position out of UpperLimit
    /// mapped to a full circle.
    /// </summary>
    public class PositionArc : Shape
    {
        #region DependencyProperties

        /// <summary>
        /// position along arc, between zero and upper limit
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
         DependencyProperty.Register("Position".NeverTranslate(), typeof(double), typeof(PositionArc),
                                        new PropertyMetadata(0.0, AnglesChanged));

        /// <summary>
        /// position along arc, between zero and upper limit
        /// </summary>
        public double Position
        {
            get { return (double)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// upper limit of the position, which maps to a full circle
        /// </summary>
        public static readonly DependencyProperty UpperLimitProperty =
         DependencyProperty.Register("UpperLimit".NeverTranslate(), typeof(double), typeof(PositionArc),
                                        new PropertyMetadata(0.0, AnglesChanged));

        /// <summary>
        /// upper limit of the position, which maps to a full circle
        /// </summary>
        public double UpperLimit
        {
            get { return (double)GetValue(UpperLimitProperty); }
            set { SetValue(UpperLimitProperty, value); }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// The geometry path to draw
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                return GetArcGeometry();
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Both properties share this handler so the arc is redrawn whenever either one changes.
        /// </summary>
        private static void AnglesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PositionArc me = d as PositionArc;
            if (me != null)
            {
                me.InvalidateVisual();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the geometry for the current arc
        /// which spans from 90 to which ever requested angle from zero to upper limit
        /// </summary>
        private Geometry GetArcGeometry()
        {
            // 90 degrees is up, to which ever angle the position maps to
            double degreesForProgress =  (360*Math.Min(Position, UpperLimit - 0.01))/UpperLimit;
            double toAngle = degreesForProgress + 90;
            Point startPoint = PointAtAngle(90);
            Point endPoint = PointAtAngle(toAngle);
            // Half of StrokeThickness is taken from each radius so the stroke stays inside the
            // bounds; the size never goes below zero.
            Size arcSize = new Size(Math.Max(0, (RenderSize.Width - StrokeThickness) / 2), Math.Max(0, (RenderSize.Height - StrokeThickness) / 2)); // Padding by StrokeThickness/2
            // ArcTo needs this flag to choose the longer way round once the sweep passes 180
            // degrees.
            bool isLargeArc = Math.Abs(toAngle - 90) > 180;

            // Where the magic happens
            StreamGeometry geom = new StreamGeometry();
            using (var ctx = geom.Open())
            {
                // The figure starts at the end angle, and a clockwise sweep from there reaches the
                // top, so the arc covers the progress portion.
                ctx.BeginFigure(endPoint, false, false);
                ctx.ArcTo(startPoint, arcSize, 0, isLargeArc, SweepDirection.Clockwise, true, false);
            }

            // Make sure the outer edge of the stroke is visible within the RenderSize
            geom.Transform = new TranslateTransform(StrokeThickness / 2, StrokeThickness / 2);

            return geom;
        }

        /// <summary>
        /// Gets the point on the boundary of the inscribed ellipse at the specified angle,
        /// going counterclockwise starting from (1.0, 0.0) in unit circle terms.
        /// </summary>
        private Point PointAtAngle(double angle)
        {
            // Example: 90 degrees in a 100 by 100 render with a stroke of 10 gives (45, 0) before
            // the translation, which is the top center.
            double angleInRadians = angle * Math.PI / 180.0;

            double adjustedWidth = RenderSize.Width - StrokeThickness;
            double adjustedHeight = RenderSize.Height - StrokeThickness;

            double semimajor = (adjustedWidth) / 2;
            double semiminor = (adjustedHeight) / 2;

            double xDisplacement = semimajor + semimajor * Math.Cos(angleInRadians);
            // Sine is subtracted because screen y grows downward, so larger angles turn
            // counterclockwise on screen.
            double yDisplacement = semiminor - semiminor * Math.Sin(angleInRadians);

            return new Point(xDisplacement, yDisplacement);
        }
        #endregion
    }
}
