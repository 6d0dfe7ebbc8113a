/*
 * Tracks, per drag position, whether a boundary modification is currently in progress.
 */
using InteropDependencies.Timeline;

namespace WPFTimeline.ExtendFrame
{
    public interface ITimelineMediaBoundaryModificationState
    {
        bool IsModificationInProgress(DragPosition dragPosition);

        void SetModificationInProgress(DragPosition dragPosition, bool isModificationInProgress);
    }
}
