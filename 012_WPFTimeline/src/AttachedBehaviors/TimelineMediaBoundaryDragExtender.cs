/*
 * Connects a Thumb on one edge of a timeline media item to an IDragExtender, which does the
 * boundary work. Once the Thumb has loaded, the behavior caches its Timeline and ScrollViewer
 * ancestors, its starting cursor and the view model's media metadata. It then forwards mouse moves
 * and drag start, delta and completion, each tagged with DragPosition and that metadata.
 * Horizontal scrolling is forwarded only while a drag runs. Setting
 * TimelineMediaBoundaryModificationState can force a left click on the Thumb when this edge has a
 * modification in progress.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.ExtendFrame;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    class TimelineMediaBoundaryDragExtender : Behavior<Thumb>
    {
        /// <summary>
        /// Target of all drag work; while it keeps its default of null, every handler's ?. call
        /// forwards nothing.
        /// </summary>
        public static readonly DependencyProperty DragExtenderProperty =
            DependencyProperty.Register("DragExtender", typeof(IDragExtender), typeof(TimelineMediaBoundaryDragExtender), new PropertyMetadata(null));

        /// <summary>
        /// The change callback runs ContinueInProgressModifications whenever the value changes,
        /// including a change to null, which that method ignores.
        /// </summary>
        public static readonly DependencyProperty TimelineMediaBoundaryModificationStateProperty =
            DependencyProperty.Register("TimelineMediaBoundaryModificationState", typeof(ITimelineMediaBoundaryModificationState),
            typeof(TimelineMediaBoundaryDragExtender), new PropertyMetadata(null, OnTimelineMediaBoundaryModificationStateSet));

        /// <summary>
        /// Read once in the Loaded handler; MouseMove does nothing while it is null.
        /// </summary>
        private IMediaMetadata _mediaMetadata;
        private Timeline _timeline;
        /// <summary>
        /// Cursor the Thumb had at load time, handed to the extender on every mouse move as the
        /// base cursor.
        /// </summary>
        private Cursor _defaultCursor;
        private ScrollViewer _parentScrollViewer;

        // DragPosition
        public InteropDependencies.Timeline.DragPosition DragPosition
        {
            // A plain CLR property, unlike the other two, so it can be set to a fixed value but
            // not bound; it tells the extender which edge this Thumb drags.
            get; set;
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Timelineはコンテナなので、Loadedの後に取得する必要がある
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the element re-enters the visual tree; unsubscribing
            // first keeps the drag and mouse handlers from being added twice.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;

            _timeline = AssociatedObject.FindVisualAncestor<Timeline>();
            _defaultCursor = AssociatedObject.Cursor;
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();

            // The DataContext must be a MediaViewModelBase by the time Loaded fires, because mediaViewModel
            // is dereferenced without a null check.
            var mediaViewModel = AssociatedObject.DataContext as MediaViewModelBase;
            _mediaMetadata = mediaViewModel.MediaMetadata;

            AssociatedObject.DragStarted += new DragStartedEventHandler(AssociatedObject_DragStarted);
            AssociatedObject.DragDelta += new DragDeltaEventHandler(AssociatedObject_DragDelta);
            AssociatedObject.DragCompleted += new DragCompletedEventHandler(AssociatedObject_DragCompleted);
            AssociatedObject.MouseMove += new MouseEventHandler(AssociatedObject_MouseMove);
        }

        private void ContinueInProgressModifications()
        {
            if (TimelineMediaBoundaryModificationState == null)
                return;

            if (TimelineMediaBoundaryModificationState.IsModificationInProgress(DragPosition))
                AssociatedObject.ForceMouseLeftClick();
        }

        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            if (_mediaMetadata == null)
                return;

            // With no extender bound, the ?. yields null and the Thumb's Cursor is set to null.
            AssociatedObject.Cursor = DragExtender?.MouseMove(_defaultCursor, KeyboardUtil.IsShiftKeyDown(), DragPosition, _mediaMetadata);
        }

        private void AssociatedObject_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (_parentScrollViewer != null)
                _parentScrollViewer.ScrollChanged += ParentScrollViewer_ScrollChanged;

            // Mouse X in the Timeline minus mouse X within the Thumb gives the Thumb's left edge
            // in Timeline coordinates. For example, 300 - 4 = 296, and for the End edge an
            // 8-pixel-wide Thumb moves it to 304.
            var relativeMousePosX = _timeline.GetRelativeMousePosition().X - AssociatedObject.GetRelativeMousePosition().X;
            if (DragPosition == InteropDependencies.Timeline.DragPosition.End)
                relativeMousePosX += AssociatedObject.ActualWidth;

            DragExtender?.DragStarted(relativeMousePosX, KeyboardUtil.IsShiftKeyDown(), DragPosition, _mediaMetadata);
        }

        private void AssociatedObject_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Passes the mouse position relative to the Timeline rather than the event's
            // incremental change.
            DragExtender?.DragDelta(_timeline.GetRelativeMousePosition(), DragPosition, _mediaMetadata);
        }

        private void AssociatedObject_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (_parentScrollViewer != null)
                _parentScrollViewer.ScrollChanged -= ParentScrollViewer_ScrollChanged;

            DragExtender?.DragCompleted(e.Canceled, DragPosition, _mediaMetadata);
        }

        private void ParentScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            DragExtender?.HorizontalOffsetChanged(e.HorizontalChange);
        }

        // DragExtender
        public IDragExtender DragExtender
        {
            get { return (IDragExtender)GetValue(DragExtenderProperty); }
            set { SetValue(DragExtenderProperty, value); }
        }

        // ITimelineMediaBoundaryModificationState
        public ITimelineMediaBoundaryModificationState TimelineMediaBoundaryModificationState
        {
            get { return (ITimelineMediaBoundaryModificationState)GetValue(TimelineMediaBoundaryModificationStateProperty); }
            set { SetValue(TimelineMediaBoundaryModificationStateProperty, value); }
        }

        private static void OnTimelineMediaBoundaryModificationStateSet(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TimelineMediaBoundaryDragExtender)sender).ContinueInProgressModifications();
        }
    }

}
