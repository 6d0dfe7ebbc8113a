/*
 * Chooses the mouse cursor shown over a media edge. It returns the left or right edge-extend
 * cursor when the modify rule allows extending, and otherwise the caller's default.
 */
using System;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Timeline;

namespace WPFTimeline.ExtendFrame;

public class TimelineMediaBoundaryCursorChanger : ITimelineMediaBoundaryCursorChanger
{
    private readonly IMediaEdgeModifyRule _mediaEdgeModifyRule;

    public TimelineMediaBoundaryCursorChanger(IMediaEdgeModifyRule mediaEdgeModifyRule) {
        _mediaEdgeModifyRule = mediaEdgeModifyRule ?? throw new ArgumentNullException(nameof(mediaEdgeModifyRule));
    }

    public Cursor Change(Cursor defaultCursor, ObjectId mediaId, DragPosition dragPosition, bool isShiftDown)
    {
        var specializedCursor = GetSpecializedCursor(dragPosition);

        // isShiftDown is handed to the rule as its ripple-mode argument.
        return _mediaEdgeModifyRule.ShouldExtend(mediaId, dragPosition, isShiftDown) ? specializedCursor : defaultCursor;
    }

    private Cursor GetSpecializedCursor(DragPosition dragPosition)
    {
        // Start maps to the left cursor; any other position, including End, maps to the right one.
        return (dragPosition == DragPosition.Start)
            ? ExtendFrameCustomCursors.ExtendFrameLeftCursor
            : ExtendFrameCustomCursors.ExtendFrameRightCursor;
    }
}
