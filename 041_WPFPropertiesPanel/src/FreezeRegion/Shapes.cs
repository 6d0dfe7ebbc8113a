/*
 * Lists oval, rectangle and an explicit None; the Mask namespace declares a separate enum with the
 * same members.
 */
namespace WPFPropertiesPanel.FreezeRegion
{
    public enum Shapes
    {
        Oval,
        Rectangle,
        None
    }
}
