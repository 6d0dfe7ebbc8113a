/*
 * Code-behind for a control whose thumbs let the user drag the selection start, selection end and
 * playhead across the timeline. Drag and double-click events are passed to a
 * SelectionPlayheadLogic, which is built when the control loads with a TimelineViewModel as its
 * DataContext. Mouse positions are measured relative to the enclosing Timeline. Dependency
 * properties hold the frames, the pixel scale and the play state, and changes to most of them
 * recompute RightmostPositionPixelOffset so other timeline content can widen to fit. The logic
 * also follows horizontal scrolling of AssociatedScrollViewer: it attaches on load, reattaches
 * when that property changes and detaches on unload.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Playhead;

/// <summary>
/// Interaction logic for SelectionPlayhead.xaml
/// </summary>
public partial class SelectionPlayhead : ISelectionPlayheadModifier
{
    /// <summary>
    /// Null until OnLoaded finds a TimelineViewModel. The event handlers below call into it
    /// directly, so they expect OnLoaded to have created it.
    /// </summary>
    private SelectionPlayheadLogic? _selectionPlayheadLogic;
    /// <summary>
    /// Cache for the ancestor lookup done by TimelineVisual.
    /// </summary>
    private Visual? _timelineVisual;

    /// <summary>
    /// Gets the handler that will be used to hook into the scrollviewer's scrollchanged event
    /// </summary>
    private ScrollChangedEventHandler scrollChangedEventHandler => new ScrollChangedEventHandler((_, args) =>
    {
        // Only the horizontal scroll change is passed on; vertical scrolling is ignored.
        _selectionPlayheadLogic.ScrollChanged(args.HorizontalChange);
    });

    #region Constructors

    /// <summary>
    /// Default constructor for Selection Playhead
    /// </summary>
    public SelectionPlayhead()
    {
        InitializeComponent();

        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
        // Covers a DataContext that arrives after the control is already loaded: logic is created
        // only once, while it is still null.
        DataContextChanged += (_, _) =>
        {
            if (IsLoaded && _selectionPlayheadLogic == null)
                OnLoaded(this, new RoutedEventArgs());
        };
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Returns in the designer so no logic is built and no scroll viewer is attached.
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        // Without a TimelineViewModel, _selectionPlayheadLogic stays null and nothing is attached
        // to the scroll viewer until a later DataContext change supplies one.
        if (DataContext is not TimelineViewModel vm)
            return;

        // The logic gets this control as its ISelectionPlayheadModifier, together with the
        // snapline, ripple-drag, rate and player services taken from the view model.
        _selectionPlayheadLogic = new SelectionPlayheadLogic(
            this,
            vm.SnaplineManager,
            vm.PlayheadRippleDragHandler,
            vm.ProjectRatesProvider,
            vm.PlayerProvider);

        // OnAssociatedScrollViewerChanged does nothing while the logic is null, so a scroll viewer
        // set before load is attached here instead.
        AttachToScrollViewer(AssociatedScrollViewer);
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        // The logic instance is kept. The next Loaded event builds a fresh one and attaches it to
        // the scroll viewer again.
        DetachFromScrollViewer(AssociatedScrollViewer);
    }
    #endregion // Constructor

    #region Helper Property

    /// <summary>
    /// The first read searches the visual ancestors for a Timeline. If none is found, the field
    /// stays null and the next read searches again.
    /// </summary>
    private Visual? TimelineVisual
    {
        get
        {
            if (_timelineVisual != null)
                return _timelineVisual;

            _timelineVisual = this.FindVisualAncestor<Timeline>();
            return _timelineVisual;
        }
    }


    #endregion // Helper Property
    #region Event Handlers

    private void SelectionStartThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // A double-click on a thumb passes that part's current frame to the logic, which collapses
        // the playhead there.
        _selectionPlayheadLogic.CollapsePlayheadToTime(SelectionStartFrame);
    }

    private void SelectionEndThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        _selectionPlayheadLogic.CollapsePlayheadToTime(SelectionEndFrame);
    }

    private void PlayheadThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        _selectionPlayheadLogic.CollapsePlayheadToTime(PlayheadFrame);
    }

    private void SelectionStartDragStarted(object sender, DragStartedEventArgs e)
    {
        // The mouse position relative to the Timeline is used instead of the thumb's own drag
        // offsets, so the position stays in timeline coordinates however the thumb has moved.
        Point pos = TimelineVisual.GetRelativeMousePosition();
        _selectionPlayheadLogic.StartDragForSelectionStart(pos);
    }

    private void SelectionStartThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
        var pos = TimelineVisual.GetRelativeMousePosition();
        _selectionPlayheadLogic.ContinueDragForSelectionStart(pos);
    }

    private void SelectionEndDragStarted(object sender, DragStartedEventArgs e)
    {
        Point pos = TimelineVisual.GetRelativeMousePosition();
        _selectionPlayheadLogic.StartDragForSelectionEnd(pos);
    }

    private void SelectionEndThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
        var pos = TimelineVisual.GetRelativeMousePosition();
        _selectionPlayheadLogic.ContinueDragForSelectionEnd(pos);
    }

    private void PlayheadDragStarted(object sender, DragStartedEventArgs e)
    {
        var pos = TimelineVisual.GetRelativeMousePosition();
        // The Shift and Control states are captured once, when the drag starts, and the logic
        // receives them only here.
        var shift = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
        var cntrl = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
        _selectionPlayheadLogic.StartDragForPlayhead(pos, shift, cntrl);
    }

    private void PlayheadThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
        var pos = TimelineVisual.GetRelativeMousePosition();
        _selectionPlayheadLogic.ContinueDragForPlayhead(pos);

    }

    private void OnDragCompleted(object sender, DragCompletedEventArgs dragCompletedEventArgs)
    {
        // Drag completion is passed to the logic with no position or modifier state.
        _selectionPlayheadLogic.CompleteDrag();
    }
    #endregion //Event Handlers
        #region Dependency Properties

        /// <summary>
        /// Properties registered with OnPropertyChanged recompute the rightmost offset. These are
        /// IsDraggingPlayhead, PixelsPerFrame, PlayheadFrame, SelectionStartFrame,
        /// SelectionEndFrame and IsPlaying.
        /// </summary>
        public static readonly DependencyProperty IsDraggingPlayheadProperty =
            DependencyProperty.Register("IsDraggingPlayhead", typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// Defaults to true and has no change callback, so it never triggers the rightmost-offset
        /// recomputation.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedPlayheadProperty =
            DependencyProperty.Register("IsCollapsedPlayhead", typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IsDraggingSelectionStartProperty =
            DependencyProperty.Register("IsDraggingSelectionStart", typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsDraggingSelectionEndProperty = 
            DependencyProperty.Register("IsDraggingSelectionEnd", typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false));

        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(SelectionPlayhead),
                new PropertyMetadata(0.0, OnPropertyChanged));

        public static readonly DependencyProperty PlayheadFrameProperty =
            DependencyProperty.Register("PlayheadFrame", typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPropertyChanged));

        public static readonly DependencyProperty SelectionStartFrameProperty =
            DependencyProperty.Register("SelectionStartFrame", typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPropertyChanged));

        public static readonly DependencyProperty SelectionEndFrameProperty =
            DependencyProperty.Register("SelectionEndFrame", typeof(long), typeof(SelectionPlayhead),
                new PropertyMetadata(0L, OnPropertyChanged));

        /// <summary>
        /// Has no change callback, so writing it from OnPropertyChanged does not trigger another
        /// recomputation.
        /// </summary>
        public static readonly DependencyProperty RightmostPositionPixelOffsetProperty =
            DependencyProperty.Register("RightmostPositionPixelOffset", typeof(double), typeof(SelectionPlayhead),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Included with a callback so that the offset is recomputed once playback stops, because
        /// OnPropertyChanged returns early while IsPlaying is true.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty =
            DependencyProperty.Register("IsPlaying", typeof(bool), typeof(SelectionPlayhead),
                new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// Gets or sets the scrollviewer this user control is inside of, if one exists.
        /// </summary>
        public static readonly DependencyProperty AssociatedScrollViewerProperty =
            DependencyProperty.Register("AssociatedScrollViewer", typeof (ScrollViewer), typeof (SelectionPlayhead),
                new PropertyMetadata(null, OnAssociatedScrollViewerChanged));

        #region Property Instance Wrappers

        public bool IsDraggingPlayhead
        {
            get { return (bool) GetValue(IsDraggingPlayheadProperty); }
            set { SetValue(IsDraggingPlayheadProperty, value); }
        }

        public bool IsCollapsedPlayhead
        {
            get { return (bool)GetValue(IsCollapsedPlayheadProperty); }
            set { SetValue(IsCollapsedPlayheadProperty, value); }
        }

        public bool IsDraggingSelectionStart
        {
            get { return (bool) GetValue(IsDraggingSelectionStartProperty); }
            set { SetValue(IsDraggingSelectionStartProperty, value); }
        }

        public bool IsDraggingSelectionEnd
        {
            get { return (bool) GetValue(IsDraggingSelectionEndProperty); }
            set { SetValue(IsDraggingSelectionEndProperty, value); }
        }

        public double PixelsPerFrame
        {
            get { return (double) GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        public long PlayheadFrame
        {   
            get { return (long)GetValue(PlayheadFrameProperty); }
            set { SetValue(PlayheadFrameProperty, value); }
        }

        public long SelectionStartFrame
        {
            get { return (long) GetValue(SelectionStartFrameProperty); }
            set { SetValue(SelectionStartFrameProperty, value); }
        }

        public long SelectionEndFrame
        {
            get { return (long) GetValue(SelectionEndFrameProperty); }
            set { SetValue(SelectionEndFrameProperty, value); }
        }

        public double RightmostPositionPixelOffset
        {
            get { return (double) GetValue(RightmostPositionPixelOffsetProperty); }
            set { SetValue(RightmostPositionPixelOffsetProperty, value); }
        }

        public bool IsPlaying
        {
            get { return (bool) GetValue(IsPlayingProperty); }
            set { SetValue(IsPlayingProperty, value); }
        }

        #endregion //Property Instance Wrappers

        /// <summary>
        /// A single static callback shared by several properties. It ignores which property changed
        /// and recomputes everything.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SelectionPlayhead) sender).OnPropertyChanged();
        }

        /// <summary>
        /// Sets the panning bounds of the selectionplayhead to include all properties.
        /// This tells objects on the timeline that they may need to grow larger to accommodate the playhead
        /// </summary>
        private void OnPropertyChanged()
        {
            //if playing, the play head routine will handle this.
            if (IsPlaying)
                return;

            // Each part's frame is scaled to pixels and the largest result wins. With
            // PixelsPerFrame 2.5, start 40, end 10 and playhead 60, the values are 100, 25 and
            // 150, giving 150.
            var selectionStartFarthestPosition = SelectionStartFrame * PixelsPerFrame;
            var selectionEndFarthestPosition = SelectionEndFrame * PixelsPerFrame;
            var playheadFarthestPosition = PlayheadFrame * PixelsPerFrame;

            var farthestPosition = Math.Max(
                Math.Max(
                    selectionStartFarthestPosition,
                    selectionEndFarthestPosition),
                playheadFarthestPosition);

            //don't try updating the binding if our rightmost position is the exact same value.
            //this avoids a harmless-but-annoying infinite-loop situation in certain edge cases.
            if (Math.Abs(RightmostPositionPixelOffset - farthestPosition) < .1)
                return;

            // Reached only when the new value differs from the current one by at least 0.1 pixel.
            RightmostPositionPixelOffset = farthestPosition;                  
        }

        #region Associated Scrollviewer Functions

        /// <summary>
        /// Gets or sets the scrollviewer that this user control is inside of, or null if there isn't one.
        /// </summary>
        public ScrollViewer AssociatedScrollViewer
        {
            get { return (ScrollViewer) GetValue(AssociatedScrollViewerProperty); }
            set { SetValue(AssociatedScrollViewerProperty, value); }
        }

        /// <summary>
        /// Detach from the last scrollviewer's scrollchanged event, reattach to this one's
        /// </summary>
        private static void OnAssociatedScrollViewerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var rule = sender as SelectionPlayhead;
            // Before the logic exists there is nothing to attach; OnLoaded attaches to whatever
            // viewer is set at that point.
            if (rule._selectionPlayheadLogic == null) return;

            var oldScrollViewer = e.OldValue as ScrollViewer;
            rule.DetachFromScrollViewer(oldScrollViewer);

            var newScrollViewer = e.NewValue as ScrollViewer;
            rule.AttachToScrollViewer(newScrollViewer);
        }

        private void AttachToScrollViewer(ScrollViewer? scrollViewer)
        {
            // Passing true for handledEventsToo means ScrollChanged events already marked handled
            // still reach the logic.
            scrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent, scrollChangedEventHandler, true);
        }

        private void DetachFromScrollViewer(ScrollViewer? scrollViewer)
        {
            // Each read of scrollChangedEventHandler builds a new delegate for the same instance
            // and method. Delegate equality lets this removal match the handler that was added.
            scrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent, scrollChangedEventHandler);
        }

        #endregion //Associated Scrollviewer Functions

        #endregion // Dependency Properties
}
