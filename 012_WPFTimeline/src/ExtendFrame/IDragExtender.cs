/*
 * Contract for extending a media edge by dragging: a start with the initial mouse X and Shift
 * state, deltas with the mouse point, completion with a canceled flag, and scroll offset changes.
 */
using InteropDependencies.Timeline;
using System.Windows;
using System.Windows.Input;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ExtendFrame
{
    public interface IDragExtender
    {
        void DragStarted(double initialMouseX, bool isShiftDown, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void DragDelta(Point mousePosition, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void DragCompleted(bool canceled, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        /// <summary>
        /// Returns the cursor to show, given the default cursor.
        /// </summary>
        Cursor MouseMove(Cursor defaultCursor, bool isShiftDown, DragPosition dragPosition, IMediaMetadata mediaMetadata);
        void HorizontalOffsetChanged(double horizontalDelta);
    }
}
