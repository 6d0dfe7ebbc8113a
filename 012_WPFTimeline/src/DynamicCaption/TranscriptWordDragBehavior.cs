/*
 * Lets a transcript word be dragged along the timeline through a Thumb, turning mouse movement
 * into whole-frame moves. Drag start selects the owning media and the word, records the mouse
 * position and the word's frame as a reference, and hooks the enclosing scroll viewer. Each delta
 * measures the mouse against that reference in frames and passes the result to the word view
 * model. Completion ends the drag and removes the scroll hook. PixelsPerFrame must follow the
 * timeline zoom for the conversion to match what is drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.DynamicCaption;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.TimelineUI;
using static WPFCommonControls.ExtensionMethods.DependencyObjectExtensionMethods;
using static WPFCommonControls.ExtensionMethods.VisualExtensionMethods;

namespace WPFTimeline.DynamicCaption;

public class TranscriptWordDragBehavior : Behavior<Thumb>
{
    /// <summary>
    /// Defaults to 1.0, meaning one pixel per frame until it is bound.
    /// </summary>
    public static readonly DependencyProperty PixelsPerFrameProperty =
        DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(TranscriptWordDragBehavior),
            new FrameworkPropertyMetadata(1.0));

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.DragStarted += OnDragStarted;
        AssociatedObject.DragDelta += OnDragDelta;
        AssociatedObject.DragCompleted += OnDragCompleted;
        // A right-click selects the media and the word without starting a drag.
        AssociatedObject.MouseRightButtonDown += OnRightMouseButtonDown;
    }

    public double PixelsPerFrame
    {
        get => (double)GetValue(PixelsPerFrameProperty);
        set => SetValue(PixelsPerFrameProperty, value);
    }

    /// <summary>
    /// Per-drag state: the captured word view model and scroll viewer live from drag start to
    /// completion, while the media and timeline ancestors are looked up once and cached.
    /// </summary>
    ScrollViewer? _parentScrollViewer = null;
    DynamicCaptionWordViewModel? _draggingWordVM = null;
    FrameworkElement? _mediaVisual = null;
    Visual? _timelineVisual = null;
    Point _prevMousePosition;
    long _prevWordPosition;

    DynamicCaptionWordViewModel? DraggingWordVM
    {
        // This is read from the thumb's DataContext on every access; the drag itself works on the
        // copy captured at start.
        get { return AssociatedObject.DataContext as DynamicCaptionWordViewModel; }
    }

    /// <summary>
    /// Cached after the first lookup, so if the thumb later moves under a different media ancestor,
    /// the change is not seen.
    /// </summary>
    FrameworkElement? MediaVisual => _mediaVisual ?? (_mediaVisual = FindVisualAncestor<TimelineMedia>(AssociatedObject));

    Visual? TimelineVisual => _timelineVisual ?? (_timelineVisual = FindVisualAncestor<TimelineUI.Timeline>(AssociatedObject));

    protected virtual void OnDragStarted(object sender, DragStartedEventArgs e)
    {
        if (DraggingWordVM == null)
        {
            return;
        }

        _draggingWordVM = DraggingWordVM;
        if (MediaVisual?.DataContext is not MediaViewModelBase mediaViewModelBase)
        {
            return;
        }
        mediaViewModelBase.SetIsSelected(true, false);
        _draggingWordVM.SetIsSelected(true, mediaViewModelBase.MediaId);
        _draggingWordVM.StartDrag();
        _prevMousePosition = GetRelativeMousePosition(TimelineVisual);
        _prevWordPosition = _draggingWordVM.KeyframeParametricFrame;

        _parentScrollViewer = FindVisualAncestor<ScrollViewer>(AssociatedObject);
        if (_parentScrollViewer != null)
        {
            // handledEventsToo lets this handler see scroll changes even when another handler has
            // already marked them handled.
            _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), handledEventsToo: true);
        }
    }

    private void OnRightMouseButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (DraggingWordVM == null)
        {
            return;
        }
        if (MediaVisual?.DataContext is not MediaViewModelBase mediaViewModelBase)
        {
            return;
        }
        mediaViewModelBase.SetIsSelected(true, false);
        DraggingWordVM.SetIsSelected(true, mediaViewModelBase.MediaId);
    }

    protected virtual void OnDragDelta(object sender, DragDeltaEventArgs e)
    {
        if (_draggingWordVM == null)
        {
            return;
        }
        // If the view model placed the word somewhere other than where the mouse implied, the
        // reference is shifted by that many frames in pixels. For example, a word moving from
        // frame 100 to 103 at 2 pixels per frame adds 6 to the reference X.
        if (_draggingWordVM.KeyframeParametricFrame != _prevWordPosition)
        {
            _prevMousePosition.X += checked(_draggingWordVM.KeyframeParametricFrame - _prevWordPosition) * PixelsPerFrame;
            _prevWordPosition = _draggingWordVM.KeyframeParametricFrame;
        }

        var mousePosition = GetRelativeMousePosition(TimelineVisual);
        // For example, 50 pixels right of the reference at 2 pixels per frame gives 25 frames.
        // Math.Round defaults to rounding halves to even, so 12.5 becomes 12.
        var mousePositionDelta = Math.Round((mousePosition.X - _prevMousePosition.X) / PixelsPerFrame);
        _draggingWordVM.UpdateDrag(mousePositionDelta);
    }

    protected virtual void OnDragCompleted(object sender, DragCompletedEventArgs e)
    {
        if (_draggingWordVM != null)
        {
            _draggingWordVM.EndDrag();
        }

        if (_parentScrollViewer != null)
        {
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler added at drag start.
            _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
        }

        // Clearing the field makes later delta events return early until the next drag starts.
        _draggingWordVM = null;
    }

    private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // Subtracting the scroll amount from the reference raises the next computed delta by
        // HorizontalChange divided by PixelsPerFrame when the mouse has not moved.
        _prevMousePosition.X -= e.HorizontalChange;   // HorizontalChange may be negative
    }
}
