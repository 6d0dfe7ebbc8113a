/*
 * Trims one edge of a timeline transition by dragging a Thumb; DragPosition picks the left or
 * right edge. Drag start selects the transition and, if media is connected on that side, begins
 * the trim, registers a snap context and records the starting mouse X and edge time. Each delta
 * turns the mouse distance since the start into time units, replaces it with a snapped distance
 * when a snap point is found, and trims by it. For cross-fades the waveforms of both neighboring
 * media are refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Transitions;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.Interfaces;
using WPFTimeline.Transitions;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using SnapDragContextType = InteropDependencies.Timeline.SnapDragContextType;
using TransitionType = InteropDependencies.Transitions.TransitionType;

namespace WPFTimeline.AttachedBehaviors;

public class TransitionTrimmer : Behavior<Thumb>
{
    #region Methods 

    protected override void OnAttached()
    {
        AssociatedObject.DragStarted += DragStarted;
        AssociatedObject.DragCompleted += DragCompleted;
        AssociatedObject.DragDelta += DragDelta;
    }

    #endregion

    #region Event Callbacks 

    /// <summary>
    /// Shifts the starting X by each horizontal scroll during the drag, so the pixel distance that
    /// DragDelta measures also counts content scrolled under the mouse.
    /// </summary>
    private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        _origMousePosition.X -= e.HorizontalChange;
    }

    #endregion

    #region Properties 

    /// <summary>
    /// Set per Thumb; it decides which edge is trimmed, which snap context type is used and the
    /// sign passed to Trim.
    /// </summary>
    public DragPosition DragPosition { get; set; }

    private Visual TimelineVisual
    {
        get
        {
            if (_timelineVisual != null)
            {
                return _timelineVisual;
            }

            _timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>();
            return _timelineVisual;
        }
    }

    private TransitionViewModel TransitionVM => AssociatedObject.DataContext as TransitionViewModel;

    private ISnaplineManager SnaplineManager
    {
        get
        {
            if (_snaplineManager == null)
            {
                _snaplineManager = TransitionVM?.SnaplineManager;
            }

            return _snaplineManager;
        }
    }

    #endregion

    #region Member Data 

    private TransitionViewModel _draggingTransitionVM;
    private ScrollViewer _parentScrollViewer;
    private Point _origMousePosition;
    private Visual _timelineVisual;
    /// <summary>
    /// Holds -1 until a drag starts, then the dragged edge's global time at that start; snapped
    /// deltas are measured from it.
    /// </summary>
    private long _origGlobalTime = -1;
    private ISnaplineManager _snaplineManager;

    #endregion

    #region Methods 

    /// <summary>
    /// Returns false when no drag is in progress, or when the dragged side has no connected media,
    /// which a default ObjectId marks.
    /// </summary>
    private bool CanDrag()
    {
        if (_draggingTransitionVM == null)
        {
            return false;
        }

        //don't trim the transition out if it has no media to the right of it
        if (_draggingTransitionVM.RightConnectedMediaId == new ObjectId() &&
            DragPosition == DragPosition.Right)
        {
            return false;
        }

        //don't trim the transition in of it has no media to the left of it
        if (_draggingTransitionVM.LeftConnectedMediaId == new ObjectId() &&
            DragPosition == DragPosition.Left)
        {
            return false;
        }

        return true;
    }

    #endregion

    #region Event Handling 

    private void DragStarted(object sender, DragStartedEventArgs e)
    {
        _draggingTransitionVM = TransitionVM;
        // if the transition being dragged is not selected, then select it
        if (!_draggingTransitionVM.IsSelected)
        {
            _draggingTransitionVM.MediaManager.SetIsTransitionSelected(
                _draggingTransitionVM.TransitionId,
                true,
                KeyboardUtil.IsMultipleSelectionKeyDown());
        }

        if (!CanDrag())
        {
            return;
        }

        _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
        if (_parentScrollViewer != null)
        {
            // Registered with handledEventsToo so scroll changes are seen even when already
            // handled; removed again in DragCompleted.
            _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged), true);
        }

        _draggingTransitionVM.StartTrim(DragPosition);

        // The context names the dragged edge and its time at the start, so the snapline manager
        // can match snap points against that edge.
        SnapDragContext context = new()
        {
            DragContextType = DragPosition == DragPosition.Left
                ? SnapDragContextType.TransitionLeft
                : SnapDragContextType.TransitionRight,
            ObjectId = _draggingTransitionVM.TransitionId,
            TrackId = _draggingTransitionVM.TrackId(),
            InitialTime = DragPosition == DragPosition.Left
                ? _draggingTransitionVM.GlobalStartTime
                : _draggingTransitionVM.GlobalEndTime,
        };

        SnaplineManager.PrepareDragContext(context);
        _origMousePosition = TimelineVisual.GetRelativeMousePosition();
        _origGlobalTime = context.InitialTime;
    }

    private void DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (!CanDrag())
        {
            return;
        }

        Point currentPosition = TimelineVisual.GetRelativeMousePosition();
        // The delta is the whole distance from the drag's start, not from the previous event;
        // movement under one time unit does nothing.
        long deltaUnits = _draggingTransitionVM.PixelsPerFrameProvider
            .PixelsToTimeUnits(currentPosition.X - _origMousePosition.X);
        if (deltaUnits == 0)
        {
            return;
        }

        // Get the global time of the position being dragged
        long time = DragPosition == DragPosition.Left
            ? _draggingTransitionVM.GlobalStartTime
            : _draggingTransitionVM.GlobalEndTime;
        SnapContext? snapContext = SnaplineManager.GetDragSnapPointsAtTime(time, currentPosition);
        if (snapContext != null)
        {
            if (snapContext.Value.Offset == 0L)
            {
                return;
            }

            // A snap replaces the mouse delta with the distance from the start time to the snap
            // target: with a start time of 1000, the edge now at 1200 and a snap offset of 30, the
            // delta is 230. An offset of 0 returns early and leaves the edge in place.
            deltaUnits = time + snapContext.Value.Offset - _origGlobalTime;
        }

        // Left-edge deltas pass through unchanged and right-edge deltas are negated, so the same
        // mouse direction gives opposite trim amounts on the two edges.
        int sign = DragPosition == DragPosition.Left ? 1 : -1;
        _draggingTransitionVM.Trim(deltaUnits * sign, DragPosition);

        if (_draggingTransitionVM.TransitionType == TransitionType.Fade &&
            _draggingTransitionVM.TransitionStyle == TransitionStyle.CrossFade)
        {
            // Update waveform for media in the right, and left, of the transition
            if (_draggingTransitionVM.MediaProvider.MediaFromId(_draggingTransitionVM.LeftConnectedMediaId)
                is MediaViewModel left)
            {
                left.WaveformProvider.UpdateWaveform(left);
            }

            if (_draggingTransitionVM.MediaProvider.MediaFromId(_draggingTransitionVM.RightConnectedMediaId)
                is MediaViewModel right)
            {
                right.WaveformProvider.UpdateWaveform(right);
            }
        }
    }

    private void DragCompleted(object sender, DragCompletedEventArgs e)
    {
        SnaplineManager.FinishSnappedDragging();
        if (_parentScrollViewer != null)
        {
            _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged));
        }

        _draggingTransitionVM.EndTrim(DragPosition);
        // Clearing this makes CanDrag return false until the next DragStarted.
        _draggingTransitionVM = null;
    }

    #endregion
}
