/*
 * Decides whether one media's dragged edge should be extended, given the ripple mode.
 */
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility
{
    public interface IExtendFrameRule
    {
        bool ShouldExtend(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode);
    }
}
