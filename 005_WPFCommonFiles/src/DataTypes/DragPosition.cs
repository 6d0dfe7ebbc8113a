/*
 * Where a drag sits: start, middle or end, or Unknown.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum DragPosition
    {
        Unknown,
        Start,
        Middle,
        End
    }
}
