/*
 * Three-way horizontal placement choice: left, center or right edge.
 */
namespace WPFTimeline.DataTypes
{
    public enum HorizontalOffsetting
    {
        Left,
        Center,
        Right
    }
}
