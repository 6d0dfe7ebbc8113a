/*
 * App context holding an in-progress flag for each drag edge, so callers can set and query whether
 * a boundary change on that edge is under way.
 */
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility.Contexts
{
    public interface ITimelineMediaBoundaryModificationInProgressContext : IAppContext
    {
        bool IsModificationInProgress(DragPosition dragPosition);
        void SetModificationInProgress(DragPosition dragPosition, bool isModificationInProgress);        
    }
}
