/*
 * Keeps one flag for each drag edge saying whether a boundary modification is in progress. The
 * edge modifier sets it after extending a frame and clears it when the modification completes or
 * is canceled, and the extend rule refuses to extend while it is set.
 */
using System.Collections.Generic;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility.Contexts
{
    public class TimelineMediaBoundaryModificationInProgressContext : ITimelineMediaBoundaryModificationInProgressContext
    {
        private readonly Dictionary<DragPosition, bool> _boundaryModificationsInProgress = new Dictionary<DragPosition, bool>();

        public bool IsModificationInProgress(DragPosition dragPosition)
        {
            bool modificationInProgress;
            // An edge that was never set reads as false.
            if (_boundaryModificationsInProgress.TryGetValue(dragPosition, out modificationInProgress))
            {
                return modificationInProgress;
            }
            return false;
        }

        public void SetModificationInProgress(DragPosition dragPosition, bool isModificationInProgress)
        {
            _boundaryModificationsInProgress[dragPosition] = isModificationInProgress;
        }
    }
}
