/*
 * Decides whether a drag at a media edge should extend, considering ripple mode.
 */
using InteropDependencies;
using InteropDependencies.Timeline;

namespace WPFTimeline.ExtendFrame
{
    public interface IMediaEdgeModifyRule
    {
        bool ShouldExtend(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode);
    }
}
