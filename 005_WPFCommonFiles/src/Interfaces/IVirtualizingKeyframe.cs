/*
 * Gives a keyframe's position as both a parametric frame and a parametric time.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IVirtualizingKeyframe
    {
        long KeyframeParametricFrame { get; }

        long KeyframeParametricTime { get; }
    }
}
