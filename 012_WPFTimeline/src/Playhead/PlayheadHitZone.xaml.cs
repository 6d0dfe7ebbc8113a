/*
 * A drag surface over the timeline that turns drag-started, drag-delta and drag-completed events
 * and double-clicks into calls on a SelectionPlayheadLogic. It measures the mouse against the
 * enclosing Timeline, and at drag start it also reads the Shift key. The logic object is built on
 * Loaded from the TimelineViewModel in the DataContext; in design mode or with any other
 * DataContext it stays null. Horizontal scroll changes of AssociatedScrollViewer reach the same
 * logic: the handler is attached on Loaded, detached on Unloaded, and moved when the property
 * changes. The control passes itself to the logic as its ISelectionPlayheadModifier and exposes
 * playhead, selection and drag state as dependency properties.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Playhead
{
    public partial class PlayheadHitZone : ISelectionPlayheadModifier
    {
        public static readonly DependencyProperty PlayheadFrameProperty = DependencyProperty.Register(nameof(PlayheadFrame), typeof(long), typeof(PlayheadHitZone), new PropertyMetadata((long)0));
        public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(PlayheadHitZone), new PropertyMetadata((double)0));
        public static readonly DependencyProperty SelectionStartFrameProperty = DependencyProperty.Register(nameof(SelectionStartFrame), typeof(long), typeof(PlayheadHitZone), new PropertyMetadata((long)0));
        public static readonly DependencyProperty SelectionEndFrameProperty = DependencyProperty.Register(nameof(SelectionEndFrame), typeof(long), typeof(PlayheadHitZone), new PropertyMetadata((long)0));
        /// <summary>
        /// Defaults to true, while the three drag flags below default to false and the frame values
        /// to 0.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedPlayheadProperty = DependencyProperty.Register(nameof(IsCollapsedPlayhead), typeof(bool), typeof(PlayheadHitZone), new PropertyMetadata(true));
        public static readonly DependencyProperty IsDraggingPlayheadProperty = DependencyProperty.Register(nameof(IsDraggingPlayhead), typeof(bool), typeof(PlayheadHitZone), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDraggingSelectionStartProperty = DependencyProperty.Register(nameof(IsDraggingSelectionStart), typeof(bool), typeof(PlayheadHitZone), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDraggingSelectionEndProperty = DependencyProperty.Register(nameof(IsDraggingSelectionEnd), typeof(bool), typeof(PlayheadHitZone), new PropertyMetadata(false));
        /// <summary>
        /// This is the only property with a change callback, and it moves the scroll subscription
        /// when the viewer is swapped.
        /// </summary>
        public static readonly DependencyProperty AssociatedScrollViewerProperty = DependencyProperty.Register(nameof(AssociatedScrollViewer), typeof(ScrollViewer), typeof(PlayheadHitZone), new PropertyMetadata(null, OnAssociatedScrollViewerChanged));

        public long PlayheadFrame
        {
            get { return (long)GetValue(PlayheadFrameProperty); }
            set { SetValue(PlayheadFrameProperty, value); }
        }

        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        public long SelectionStartFrame
        {
            get { return (long)GetValue(SelectionStartFrameProperty); }
            set { SetValue(SelectionStartFrameProperty, value); }
        }

        public long SelectionEndFrame
        {
            get { return (long)GetValue(SelectionEndFrameProperty); }
            set { SetValue(SelectionEndFrameProperty, value); }
        }

        public bool IsCollapsedPlayhead
        {
            get { return (bool)GetValue(IsCollapsedPlayheadProperty); }
            set { SetValue(IsCollapsedPlayheadProperty, value); }
        }

        public bool IsDraggingPlayhead
        {
            get { return (bool)GetValue(IsDraggingPlayheadProperty); }
            set { SetValue(IsDraggingPlayheadProperty, value); }
        }

        public bool IsDraggingSelectionStart
        {
            get { return (bool)GetValue(IsDraggingSelectionStartProperty); }
            set { SetValue(IsDraggingSelectionStartProperty, value); }
        }

        public bool IsDraggingSelectionEnd
        {
            get { return (bool)GetValue(IsDraggingSelectionEndProperty); }
            set { SetValue(IsDraggingSelectionEndProperty, value); }
        }

        public ScrollViewer AssociatedScrollViewer
        {
            get { return (ScrollViewer)GetValue(AssociatedScrollViewerProperty); }
            set { SetValue(AssociatedScrollViewerProperty, value); }
        }

        static void OnAssociatedScrollViewerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var hitZone = sender as PlayheadHitZone;

            // If layout loading has not occurred, selection playhead logic will not be defined.
            if (hitZone._selectionPlayheadLogic == null)
            {
                // OnLoaded attaches whatever viewer is current at that point, so a change skipped
                // here is not lost.
                return;
            }

            // The old viewer is detached before the new one is attached, so the viewer being
            // replaced stops feeding the logic; either value may be null, and the helpers ignore
            // null.
            var oldScrollViewer = e.OldValue as ScrollViewer;
            hitZone.DetachFromScrollViewer(oldScrollViewer);

            var newScrollViewer = e.NewValue as ScrollViewer;
            hitZone.AttachToScrollViewer(newScrollViewer);
        }

        SelectionPlayheadLogic _selectionPlayheadLogic;
        Visual _timelineVisual;

        /// <summary>
        /// Forwards only HorizontalChange, and reads _selectionPlayheadLogic when the event fires.
        /// Both attach paths run after that field is set: OnLoaded assigns it first, and the change
        /// callback returns while it is null.
        /// </summary>
        ScrollChangedEventHandler scrollChangedEventHandler => (_, args) => _selectionPlayheadLogic.ScrollChanged(args.HorizontalChange);

        public PlayheadHitZone()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Builds the logic from the view model's snapline manager, ripple drag handler, rates
        /// provider and player provider, then subscribes to the current scroll viewer.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // With no TimelineViewModel the logic stays null, and the drag, double-click and
            // scroll forwarding all rely on it.
            if (DataContext is not TimelineViewModel viewModel)
            {
                return;
            }

            _selectionPlayheadLogic = new SelectionPlayheadLogic(this, viewModel.SnaplineManager, viewModel.PlayheadRippleDragHandler, viewModel.ProjectRatesProvider, viewModel.PlayerProvider);
            AttachToScrollViewer(AssociatedScrollViewer);
        }

        /// <summary>
        /// Only the subscription is removed; the logic object is kept, and a later Loaded builds a
        /// fresh one and attaches again.
        /// </summary>
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            DetachFromScrollViewer(AssociatedScrollViewer);
        }

        /// <summary>
        /// The first Timeline ancestor found is cached. A null result is not cached, so the search
        /// runs again on the next read.
        /// </summary>
        Visual TimelineVisual
        {
            get
            {
                if (_timelineVisual != null)
                {
                    return _timelineVisual;
                }
                _timelineVisual = this.FindVisualAncestor<Timeline>();
                return _timelineVisual;
            }
        }

        void HitZoneDragStarted(object sender, DragStartedEventArgs dragStartedEventArgs)
        {
            // The position is taken relative to the enclosing Timeline, not this hit zone, while
            // HorizontalOffset comes from the drag event itself.
            var mousePosition = TimelineVisual.GetRelativeMousePosition();
            var shiftKeyPressed = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);

            // The Shift state is read only here; the delta and completion calls do not pass it
            // again.
            _selectionPlayheadLogic.StartDragForPlayheadHitZone(dragStartedEventArgs.HorizontalOffset, mousePosition, shiftKeyPressed);
        }

        void HitZoneDragDelta(object sender, DragDeltaEventArgs dragDeltaEventArgs)
        {
            var mousePosition = TimelineVisual.GetRelativeMousePosition();
            _selectionPlayheadLogic.ContinueDragForPlayheadHitZone(mousePosition);
        }

        void HitZoneDragCompleted(object sender, DragCompletedEventArgs dragCompletedEventArgs)
        {
            _selectionPlayheadLogic.CompleteDrag();
        }

        void HitZoneMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs mouseDoubleClickEventArgs)
        {
            // Passes the current PlayheadFrame to the logic, not a frame derived from the click
            // position.
            _selectionPlayheadLogic.CollapsePlayheadToTime(PlayheadFrame);
        }

        void AttachToScrollViewer(ScrollViewer scrollViewer)
        {
            // Passing true for handledEventsToo means ScrollChanged still arrives after another
            // handler has marked it handled. A null viewer is skipped.
            scrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent, scrollChangedEventHandler, true);
        }

        void DetachFromScrollViewer(ScrollViewer scrollViewer)
        {
            scrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent, scrollChangedEventHandler);
        }
    }
}
