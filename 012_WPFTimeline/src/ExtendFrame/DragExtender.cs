/*
 * Turns a mouse drag on a media edge into calls on an edge modifier. DragStarted stores the
 * starting mouse X and begins the modification. Each DragDelta converts the whole distance moved
 * since the start into time units and passes that cumulative value on; the distance is corrected
 * by any horizontal scrolling reported through HorizontalOffsetChanged. DragCompleted completes or
 * cancels the modification and clears the scroll correction. MouseMove asks the cursor changer
 * which cursor to show over the edge.
 */
using System;
using System.Windows;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ExtendFrame;

public class DragExtender : IDragExtender
{
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IMediaEdgeModifier _mediaEdgeModifier;
    private readonly ITimelineMediaBoundaryCursorChanger _cursorChanger;

    /// <summary>
    /// Mouse X at drag start; each delta is measured from here, not from the previous mouse move.
    /// </summary>
    private double _initialPosition;
    /// <summary>
    /// Scroll amount summed since the last completed drag, subtracted from the start position.
    /// </summary>
    private double _horizontalOffset;

    public DragExtender(IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaEdgeModifier mediaEdgeModifier,
            ITimelineMediaBoundaryCursorChanger timelineMediaBoundaryCursorChanger)
    {
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        _mediaEdgeModifier = mediaEdgeModifier ?? throw new ArgumentNullException(nameof(mediaEdgeModifier));
        _cursorChanger = timelineMediaBoundaryCursorChanger ?? throw new ArgumentNullException(nameof(timelineMediaBoundaryCursorChanger));
    }

    public void DragStarted(double initialMouseX,
            bool isShiftDown,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        _initialPosition = initialMouseX;
        _mediaEdgeModifier.ModifyBegin(isShiftDown, dragPosition, mediaMetadata);
    }

    public void DragDelta(Point mousePosition,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        // Example: the drag starts at 100 and the view has scrolled by 30 since. With the mouse
        // now at 120, the adjusted start is 70, so 50 pixels are converted to time units.
        var initialPositionWithAdjustment = _initialPosition - _horizontalOffset;

        var totalTimeDeltaDuringCurrentModification = _pixelsPerFrameProvider
                .PixelsToTimeUnits(mousePosition.X - initialPositionWithAdjustment);

        _mediaEdgeModifier.ModifyCumulativeDelta(totalTimeDeltaDuringCurrentModification,
                mousePosition,
                dragPosition,
                mediaMetadata);
    }

    public void DragCompleted(bool canceled,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        if (canceled)
        {
            _mediaEdgeModifier.ModifyCanceled(dragPosition, mediaMetadata);
        }
        else
        {
            _mediaEdgeModifier.ModifyCompleted(dragPosition, mediaMetadata);
        }

        // Cleared so that the next drag starts with no scroll correction.
        _horizontalOffset = 0;
    }

    public Cursor MouseMove(Cursor defaultCursor,
            bool isShiftDown,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        // Falls back to the caller's default cursor when the changer returns null.
        return _cursorChanger?.Change(defaultCursor, mediaMetadata.MediaId, dragPosition, isShiftDown) ?? defaultCursor;
    }

    public void HorizontalOffsetChanged(double horizontalDelta)
    {
        _horizontalOffset += horizontalDelta;
    }
}
