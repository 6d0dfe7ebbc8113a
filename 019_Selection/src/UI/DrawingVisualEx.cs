/*
 * Drawing visual that defaults to aliased edges and low-quality bitmap scaling. It exposes the
 * protected Visual render options as public properties, so callers can set them in object
 * initializers. Clear empties its content by opening a render context and closing it at once.
 */
using System.Windows.Media;

namespace Selection.UI;

internal class DrawingVisualEx : DrawingVisual
{
    public DrawingVisualEx()
    {
        VisualEdgeMode = EdgeMode.Aliased;
        VisualBitmapScalingMode = BitmapScalingMode.LowQuality;
    }

    public EdgeMode EdgeMode
    {
        get => VisualEdgeMode;
        set => VisualEdgeMode = value;
    }

    public TextRenderingMode TextRenderingMode
    {
        get => VisualTextRenderingMode;
        set => VisualTextRenderingMode = value;
    }

    public BitmapScalingMode BitmapScalingMode
    {
        get => VisualBitmapScalingMode;
        set => VisualBitmapScalingMode = value;
    }

    public void Clear()
    {
        var drawingContext = RenderOpen();

        drawingContext.Close();
    }
}
