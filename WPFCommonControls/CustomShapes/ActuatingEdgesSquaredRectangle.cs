using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
    /// <summary>
    /// A rectangle with square corners that fills the space it is given (timeline clips, level
    /// bars, caption backgrounds), drawn with the shape's Fill and Stroke.
    /// </summary>
    public class ActuatingEdgesSquaredRectangle : Shape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                double inset = StrokeThickness / 2;
                double width = Math.Max(0, RenderSize.Width - StrokeThickness);
                double height = Math.Max(0, RenderSize.Height - StrokeThickness);
                return new RectangleGeometry(new Rect(inset, inset, width, height));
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
