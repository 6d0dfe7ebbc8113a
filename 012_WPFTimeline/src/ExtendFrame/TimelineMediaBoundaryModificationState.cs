/*
 * Records, for each drag edge, whether a modification is in progress, in a dictionary keyed by
 * DragPosition.
 */
using System.Collections.Generic;
using InteropDependencies.Timeline;

namespace WPFTimeline.ExtendFrame;

public class TimelineMediaBoundaryModificationState : ITimelineMediaBoundaryModificationState
{
    private readonly Dictionary<DragPosition, bool> _boundaryModificationsInProgress = new();

    public bool IsModificationInProgress(DragPosition dragPosition) {
        // An edge that was never set reads as false.
        return _boundaryModificationsInProgress.TryGetValue(dragPosition, out var result)
            ? result
            : false;
    }

    public void SetModificationInProgress(DragPosition dragPosition, bool isModificationInProgress) {
        // The indexer adds or overwrites, so each edge keeps at most one entry.
        _boundaryModificationsInProgress[dragPosition] = isModificationInProgress;
    }
}
