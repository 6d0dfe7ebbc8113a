/*
 * Turns mouse drags on the playhead, on the two selection edges and in the playhead hit zone into
 * frame changes on the selection playhead modifier, with snapping from the snapline manager. A
 * drag runs as one Start call, then a Continue call for each move, then CompleteDrag. The Start
 * call sets dragging flags and calls InitDrag, which prepares a snap context and records a
 * baseline frame and mouse X. CompleteDrag ends snapping and any ripple drag and clears the flags.
 * HorizontalFrameOffset shares the baseline fields with ScrollChanged and turns mouse movement
 * into a frame delta, which a snap offset can replace.
 */
using System;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Timeline;
using SharedManagedTypes;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.ViewModel.SnaplineViewModel;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;

namespace WPFTimeline.Playhead;

public class SelectionPlayheadLogic
{
    public SelectionPlayheadLogic(
        ISelectionPlayheadModifier selectionPlayheadModifier,
        ISnaplineManager snaplineManager,
        IPlayheadRippleDragHandler playheadRippleDragHandler,
        IProjectRatesProvider projectRatesProvider,
        IPlayerProvider playerProvider)
    {
        _selectionPlayheadModifier = selectionPlayheadModifier ?? throw new ArgumentNullException(nameof(selectionPlayheadModifier));
        _snaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));
        _playheadRippleDragHandler = playheadRippleDragHandler ?? throw new ArgumentNullException(nameof(playheadRippleDragHandler));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        _playerProvider = playerProvider ?? throw new ArgumentNullException(nameof(playerProvider));
    }

    /// <summary>
    /// Playback is paused before the frame is set, so every drag move that goes through this method
    /// stops the player.
    /// </summary>
    public void MovePlayheadToFrame(long frame)
    {
        if (_playerProvider.IsPlaying())
        {
            _playerProvider.Pause();
        }

        _selectionPlayheadModifier.PlayheadFrame = frame;
    }

    /// <summary>
    /// Writes the argument straight into PlayheadFrame and marks the playhead collapsed. Unlike
    /// MovePlayheadToFrame, it does not pause playback.
    /// </summary>
    public void CollapsePlayheadToTime(long time)
    {
        _selectionPlayheadModifier.PlayheadFrame = time;
        _selectionPlayheadModifier.IsCollapsedPlayhead = true;
    }
    
    private long FrameToTime(long frames)
    {
        return TimeHelper.FrameToTimeUnits(frames, _projectRatesProvider.DurationPerFrame);
    }

    /// <summary>
    /// The snap context takes its starting point in time units, while the baseline fields stay in
    /// frames and pixels for HorizontalFrameOffset.
    /// </summary>
    private void InitDrag(SnapDragContextType type, long frame, Point mousePosition)
    {
        _snaplineManager.PrepareDragContext(new SnapDragContext {
            DragContextType = type, 
            InitialTime = FrameToTime(frame)
        });

        _prevPlayheadPositionFrame = frame;
        _prevMousePosition = mousePosition;
    }

    /// <summary>
    /// The ripple end call runs only if a shift drag started a ripple. All flags are then cleared,
    /// so the next Start call begins with none of them set.
    /// </summary>
    public void CompleteDrag()
    {
        _snaplineManager.FinishSnappedDragging();

        if (_isRippleDragging)
        {
            _playheadRippleDragHandler.PlayheadRippleDragEnd();
        }

        _selectionPlayheadModifier.IsDraggingPlayhead = false;
        _selectionPlayheadModifier.IsDraggingSelectionStart = false;
        _selectionPlayheadModifier.IsDraggingSelectionEnd = false;
        _isRangeSelectionDragging = false;
        _isRippleDragging = false;
    }

    /// <summary>
    /// Shift is checked first, so with both keys down the drag is a ripple drag. Both modifiers
    /// collapse the playhead at its current frame. Control also records that frame as the fixed
    /// anchor of a range selection and switches the snap context type.
    /// </summary>
    public void StartDragForPlayhead(Point initialMousePos, bool isShiftKeyDown, bool isControlKeyDown)
    {
        var dragType = SnapDragContextType.MoveRippleTrackPlayhead;
        long currentFrame = _selectionPlayheadModifier.PlayheadFrame;
        _selectionPlayheadModifier.IsDraggingPlayhead = true;

        if (isShiftKeyDown)
        {
            _isRippleDragging = true;
            CollapsePlayheadToTime(currentFrame);
            _playheadRippleDragHandler.PlayheadRippleDragStart();
        }
        else if (isControlKeyDown)
        {
            _isRangeSelectionDragging = true;
            dragType = SnapDragContextType.MoveRectSelectKeyframeToolPlayhead;
            CollapsePlayheadToTime(currentFrame);
            _startingDragFrame = currentFrame;
        }
        
        InitDrag(dragType, currentFrame, initialMousePos);
    }

    /// <summary>
    /// The frame is read again after the move. The range selection below is built from that
    /// new value, so it follows the playhead.
    /// </summary>
    public void ContinueDragForPlayhead(Point mousePosition)
    {
        long currentPlayheadFrame = _selectionPlayheadModifier.PlayheadFrame;
        MovePlayheadToMousePosition(currentPlayheadFrame, mousePosition);
        currentPlayheadFrame = _selectionPlayheadModifier.PlayheadFrame;
        
        // Ripple mode and range mode exclude each other, matching how StartDragForPlayhead sets at
        // most one of the two flags.
        if (_isRippleDragging)
        {
            _playheadRippleDragHandler.PlayheadRippleDragDelta();
        }
        else if (_isRangeSelectionDragging)
        {
            // The anchor is one edge and the playhead is the other, ordered so that start is the
            // smaller. With anchor 50, playhead 30 gives a range of 30 to 50 and playhead 70 gives
            // 50 to 70. When the playhead is back on the anchor, the selection is left as it was.
            if (currentPlayheadFrame < _startingDragFrame)
            {
                _selectionPlayheadModifier.SelectionStartFrame = currentPlayheadFrame;
                _selectionPlayheadModifier.SelectionEndFrame = _startingDragFrame;
            }
            else if (currentPlayheadFrame > _startingDragFrame)
            {
                _selectionPlayheadModifier.SelectionStartFrame = _startingDragFrame;
                _selectionPlayheadModifier.SelectionEndFrame = currentPlayheadFrame;
            }
        }
    }

    public void StartDragForSelectionStart(Point mousePosition)
    {
        _selectionPlayheadModifier.IsDraggingPlayhead = true;
        _selectionPlayheadModifier.IsDraggingSelectionStart = true;
        InitDrag(SnapDragContextType.MoveRectSelectKeyframeToolStart, _selectionPlayheadModifier.SelectionStartFrame, mousePosition);
    }

    public void ContinueDragForSelectionStart(Point mousePosition)
    {
        // The delta is measured from the current start frame and the result is clamped at 0.
        // Nothing here keeps the start at or before the end.
        long frameDelta = HorizontalFrameOffset(_selectionPlayheadModifier.SelectionStartFrame, mousePosition, false);
        long frame = Math.Max(0, _selectionPlayheadModifier.SelectionStartFrame + frameDelta);
        _selectionPlayheadModifier.SelectionStartFrame = frame;
    }

    public void StartDragForSelectionEnd(Point mousePosition)
    {
        _selectionPlayheadModifier.IsDraggingPlayhead = true;
        _selectionPlayheadModifier.IsDraggingSelectionEnd = true;
        InitDrag(SnapDragContextType.MoveRectSelectKeyframeToolEnd, _selectionPlayheadModifier.SelectionEndFrame, mousePosition);
    }

    public void ContinueDragForSelectionEnd(Point mousePosition)
    {
        // Works like the start edge but on the end frame, and is also clamped at 0.
        long frameDelta = HorizontalFrameOffset(_selectionPlayheadModifier.SelectionEndFrame, mousePosition, false);
        long frame = Math.Max(0, _selectionPlayheadModifier.SelectionEndFrame + frameDelta);
        _selectionPlayheadModifier.SelectionEndFrame = frame;
    }

    public void StartDragForPlayheadHitZone(double horizontalOffset, Point mousePosition, bool isShiftKeyDown)
    {
        long playheadFrame = _selectionPlayheadModifier.PlayheadFrame;
        long selectionStartFrame = _selectionPlayheadModifier.SelectionStartFrame;
        long selectionEndFrame = _selectionPlayheadModifier.SelectionEndFrame;
        double pixelsPerFrame = _selectionPlayheadModifier.PixelsPerFrame;
        
        // The click offset in pixels becomes a frame: 127 pixels at 10 pixels per frame is 12.7,
        // which rounds to 13. Negative offsets clamp to 0, and a zero scale gives frame 0 rather
        // than a division by zero.
        long frame = pixelsPerFrame != 0
            ? (long)Math.Max(0, Math.Round(horizontalOffset / pixelsPerFrame))
            : 0;
        
        MovePlayheadToFrame(frame);
        // The baseline uses PlayheadFrame as read after the move, so later Continue calls measure
        // from the clicked frame.
        InitDrag(SnapDragContextType.MoveRippleTrackPlayhead, _selectionPlayheadModifier.PlayheadFrame, mousePosition);
        
        if (isShiftKeyDown)
        {
            // performs a rectangle shift operation on the keyframe selection rectangle view
            var dragType = RectShiftDragType.MoveUndefined;
            // Only a frame strictly between the edges picks the nearer edge. With start 10, end 30
            // and a click at 18, the distances are 8 and 12, so the start moves to 18. A tie moves
            // the end. A click on or outside an edge is instead compared with the playhead frame
            // from before the click: right of it moves the end, left of it moves the start.
            if (frame > _selectionPlayheadModifier.SelectionStartFrame && frame < _selectionPlayheadModifier.SelectionEndFrame)    // user is grabbing any position in between start and end
            {
                long startDistance = frame - _selectionPlayheadModifier.SelectionStartFrame;
                long endDistance = _selectionPlayheadModifier.SelectionEndFrame - frame;

                dragType = startDistance < endDistance
                    ? RectShiftDragType.MoveStart
                    : RectShiftDragType.MoveEnd;
            }
            else if (frame > playheadFrame)
            {
                dragType = RectShiftDragType.MoveEnd;
            }
            else if (frame < playheadFrame)
            {
                dragType = RectShiftDragType.MoveStart;
            }

            // MoveUndefined matches no case, so a click on the old playhead frame outside the
            // range leaves the selection unchanged. The edge that does not move is written back
            // with the value read before the playhead moved.
            switch (dragType)
            {
                case RectShiftDragType.MoveStart:
                    _selectionPlayheadModifier.SelectionEndFrame = selectionEndFrame;
                    _selectionPlayheadModifier.SelectionStartFrame = frame;
                    break;
                case RectShiftDragType.MoveEnd:
                    _selectionPlayheadModifier.SelectionStartFrame = selectionStartFrame;
                    _selectionPlayheadModifier.SelectionEndFrame = frame;
                    break;
            }
        }
    }

    public void ContinueDragForPlayheadHitZone(Point mousePosition)
    {
        // The dragging flag is set here on every move, because StartDragForPlayheadHitZone does
        // not set it.
        _selectionPlayheadModifier.IsDraggingPlayhead = true;
        long currentPlayheadFrame = _selectionPlayheadModifier.PlayheadFrame;
        MovePlayheadToMousePosition(currentPlayheadFrame, mousePosition);
    }

    public void ScrollChanged(double horizontalChange)
    {
        // Moves the mouse baseline by the scroll amount. Scrolling 20 pixels with the mouse held
        // still makes the next measured delta 20 pixels larger.
        _prevMousePosition.X -= horizontalChange;
    }

    private void MovePlayheadToMousePosition(long currentPlayheadFrame, Point mousePosition)
    {
        long frameDelta = HorizontalFrameOffset(currentPlayheadFrame, mousePosition, isDraggingPlayhead: true);
        // The result is clamped at frame 0 and goes through MovePlayheadToFrame, so each playhead
        // drag step also pauses playback.
        MovePlayheadToFrame(Math.Max(0, currentPlayheadFrame + frameDelta));
    }

    /// <summary>
    /// The baseline mouse X is not reset to the mouse position on each call; it only follows frame
    /// changes. Pixel movement too small to round to a frame therefore keeps counting until it adds
    /// up to one.
    /// </summary>
    private long HorizontalFrameOffset(long frame, Point mousePosition, bool isDraggingPlayhead)
    {
        double pixelsPerFrame = _selectionPlayheadModifier.PixelsPerFrame;

        // If the frame has changed since the last call, the baseline X moves by the same amount in
        // pixels, so the delta is measured from where that frame sits. For example, at 10 pixels
        // per frame with baseline X 100 at frame 5, a frame of 8 moves the baseline to 130. A
        // mouse at 160 then gives 30 pixels, which is 3 frames.
        if (frame != _prevPlayheadPositionFrame)
        {
            _prevMousePosition.X += (frame - _prevPlayheadPositionFrame) * pixelsPerFrame;
            _prevPlayheadPositionFrame = frame;
        }
        
        double mouseFrameDelta =  mousePosition.X - _prevMousePosition.X;
        // Convert.ToInt64 rounds to the nearest whole frame, with halves going to the even frame.
        // A zero scale gives no movement.
        long frameDelta =  pixelsPerFrame != 0 ? Convert.ToInt64(mouseFrameDelta / pixelsPerFrame) : 0;
        
        long time = FrameToTime(frame);
        var snapContext = isDraggingPlayhead
                ? _snaplineManager.GetDragSnapPointsForPlayheadAtTime(time, mousePosition)
                : _snaplineManager.GetDragSnapPointsAtTime(time, mousePosition);

        
        // A snap match replaces the mouse delta entirely with its offset, converted from time
        // units to frames.
        if (snapContext != null)
        {
            frameDelta = TimeHelper.TimeUnitsToFrame(snapContext.Value.Offset, _projectRatesProvider.DurationPerFrame);
        }

        return frameDelta;
    }

    private enum RectShiftDragType
    {
        /// <summary>
        /// Set to -1 so that it matches neither case in the hit-zone switch.
        /// </summary>
        MoveUndefined = -1,
        MoveStart,
        MoveEnd
    }

    private readonly ISelectionPlayheadModifier _selectionPlayheadModifier;
    private readonly ISnaplineManager _snaplineManager;
    private readonly IPlayheadRippleDragHandler _playheadRippleDragHandler;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly IPlayerProvider _playerProvider;
    /// <summary>
    /// Together with the next field, this is the baseline for HorizontalFrameOffset: a mouse X in
    /// pixels and the frame it corresponds to.
    /// </summary>
    private Point _prevMousePosition;
    private long _prevPlayheadPositionFrame;
    private bool _isRippleDragging;
    private bool _isRangeSelectionDragging;
    /// <summary>
    /// The anchor frame of a control drag, set in StartDragForPlayhead and read by
    /// ContinueDragForPlayhead.
    /// </summary>
    private long _startingDragFrame;
}
