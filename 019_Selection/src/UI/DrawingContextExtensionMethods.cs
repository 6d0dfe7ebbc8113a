/*
 * Adds a DrawingContext extension that draws a rectangle whose four corners each have their own
 * radius. The outline is built as one closed StreamGeometry that runs clockwise, with a
 * quarter-circle arc at each corner and straight edges between them, and is then drawn with the
 * given brush and pen.
 */
using System.Windows;
using System.Windows.Media;

namespace Selection.UI;
public static class DrawingContextExtensionMethods
{
	public static void DrawRoundedRectangle(this DrawingContext dc, Brush brush, Pen pen, Rect rect, CornerRadius cornerRadius)
	{
		var myPathGeometry = new StreamGeometry();

		using (var ctx = myPathGeometry.Open())
		{
			// A null pen marks every segment unstroked, and a null brush marks the figure
			// unfilled.
			var isStroked = pen != null;
			
			// The start sits below the corner by the top-left radius, so the first arc curves up
			// and right onto the top edge.
			ctx.BeginFigure(rect.TopLeft + new Vector(0, cornerRadius.TopLeft), brush != null, true);
			ctx.ArcTo(new Point(rect.TopLeft.X + cornerRadius.TopLeft, rect.TopLeft.Y),
				new Size(cornerRadius.TopLeft, cornerRadius.TopLeft), 90, false,
				SweepDirection.Clockwise, isStroked, true);

			ctx.LineTo(rect.TopRight - new Vector(cornerRadius.TopRight, 0), isStroked, true);
			ctx.ArcTo(new Point(rect.TopRight.X, rect.TopRight.Y + cornerRadius.TopRight),
				new Size(cornerRadius.TopRight, cornerRadius.TopRight), 90, false,
				SweepDirection.Clockwise, isStroked, true);

			ctx.LineTo(rect.BottomRight - new Vector(0, cornerRadius.BottomRight), isStroked, true);
			ctx.ArcTo(new Point(rect.BottomRight.X - cornerRadius.BottomRight, rect.BottomRight.Y),
				new Size(cornerRadius.BottomRight, cornerRadius.BottomRight), 90, false,
				SweepDirection.Clockwise, isStroked, true);

			ctx.LineTo(rect.BottomLeft + new Vector(cornerRadius.BottomLeft, 0), isStroked, true);
			ctx.ArcTo(new Point(rect.BottomLeft.X, rect.BottomLeft.Y - cornerRadius.BottomLeft),
				new Size(cornerRadius.BottomLeft, cornerRadius.BottomLeft), 90, false,
				SweepDirection.Clockwise, isStroked, true);
		}

		dc.DrawGeometry(brush, pen, myPathGeometry);
	}
}
