using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.ExtendFrame
{
    /// <summary>
    /// Tracks the in-progress state separately for each DragPosition.
    /// </summary>
    public interface ITimelineMediaBoundaryModificationState
    {
        bool IsModificationInProgress(DragPosition dragPosition);

        void SetModificationInProgress(DragPosition dragPosition, bool isModificationInProgress);
    }
}
