/*
 * Blur region shapes: Oval 0, Rectangle 1, None 2.
 */
namespace WPFPropertiesPanel.BlurRegion;

public enum Shapes
{
    Oval,
    Rectangle,
    None,
}
