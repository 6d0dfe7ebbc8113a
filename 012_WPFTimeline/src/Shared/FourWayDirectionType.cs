/*
 * Names four directions, left, right, up and down, numbered from zero.
 */
namespace WPFTimeline.Shared
{
    public enum FourWayDirectionType
    {
        Left = 0,
        Right = 1,
        Up = 2,
        Down = 3
    }
}
