using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    /// <summary>
    /// The background of a popup: a rectangle with square corners and a triangular pointer on its
    /// top edge that points up at what the popup belongs to. The pointer is half as high as it is
    /// wide.
    /// </summary>
    public class PointingSquaredRectangle : Shape
    {
        public static readonly DependencyProperty PointWidthProperty = DependencyProperty.Register(
            nameof(PointWidth),
            typeof(double),
            typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(16.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty PointDistanceProperty = DependencyProperty.Register(
            nameof(PointDistance),
            typeof(double),
            typeof(PointingSquaredRectangle),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The width of the pointer at its base.
        /// </summary>
        public double PointWidth
        {
            get => (double)GetValue(PointWidthProperty);
            set => SetValue(PointWidthProperty, value);
        }

        /// <summary>
        /// The distance from the left edge to the left end of the pointer's base. NaN centres the
        /// pointer; values are kept inside the top edge.
        /// </summary>
        public double PointDistance
        {
            get => (double)GetValue(PointDistanceProperty);
            set => SetValue(PointDistanceProperty, value);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double inset = StrokeThickness / 2;
                double left = inset;
                double right = Math.Max(left, RenderSize.Width - inset);
                double bottom = Math.Max(inset, RenderSize.Height - inset);
                double pointWidth = Math.Min(Math.Max(0, PointWidth), right - left);
                double top = Math.Min(bottom, inset + pointWidth / 2);

                double distance = double.IsNaN(PointDistance) ? (right - left - pointWidth) / 2 : PointDistance;
                double pointStart = left + Math.Clamp(distance, 0, right - left - pointWidth);

                var figure = new PathFigure { StartPoint = new Point(left, top), IsClosed = true, IsFilled = true };
                figure.Segments.Add(new PolyLineSegment(new[]
                {
                    new Point(pointStart, top),
                    new Point(pointStart + pointWidth / 2, inset),
                    new Point(pointStart + pointWidth, top),
                    new Point(right, top),
                    new Point(right, bottom),
                    new Point(left, bottom)
                }, true));

                var geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                return geometry;
            }
        }

        /// <summary>
        /// Like a Rectangle, the shape asks for no room of its own and takes the size its layout
        /// slot gives it.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(StrokeThickness, StrokeThickness);
        }
    }
}
