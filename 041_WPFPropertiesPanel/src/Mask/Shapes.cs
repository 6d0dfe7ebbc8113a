/*
 * Lists oval, rectangle and an explicit None, member for member like the FreezeRegion enum, but as
 * a distinct type.
 */
namespace WPFPropertiesPanel.Mask
{
    public enum Shapes
    {
        Oval,
        Rectangle,
        None
    }
}
