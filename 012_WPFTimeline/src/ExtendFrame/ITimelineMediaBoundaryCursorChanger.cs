/*
 * Picks the cursor for a media boundary from the default, media, drag position and Shift state.
 */
using InteropDependencies;
using InteropDependencies.Timeline;
using System.Windows.Input;

namespace WPFTimeline.ExtendFrame
{
    public interface ITimelineMediaBoundaryCursorChanger
    {
        Cursor Change(Cursor defaultCursor, ObjectId mediaId, DragPosition dragPosition, bool isShiftDown);
    }
}
