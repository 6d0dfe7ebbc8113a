/*
 * Draws a scaled-down rectangle that mirrors the visible part of a timeline ScrollViewer, and lets
 * the user drag or resize that rectangle to scroll and zoom the viewer. When TimelineScrollViewer
 * is set, its ScrollChanged event places and sizes Part_NavigatorRect as fractions of the viewer's
 * extent, multiplied by this control's actual size. Dragging the rectangle turns its proposed
 * position back into a viewer offset, and the rectangle moves only once the viewer reports the
 * scroll. Resizing turns the new width into a frame count through NavigatorPixelsPerFrame, which
 * is kept as ActualWidth divided by TimelineDuration. The resulting zoom is written to
 * TimelinePixelsPerFrame, which binds two-way by default.
 */
namespace WPFTimeline.TimelineUI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public partial class TimelineNavigator : Grid
    {
        #region Dependeny Properties

        /// <summary>
        /// Navigator pixels for one timeline frame, recalculated from ActualWidth and
        /// TimelineDuration and used to turn rectangle positions and widths into frame counts.
        /// </summary>
        public static readonly DependencyProperty NavigatorPixelsPerFrameProperty =
            DependencyProperty.Register(nameof(NavigatorPixelsPerFrame), typeof(double), typeof(TimelineNavigator), new PropertyMetadata(0.0));
        public double NavigatorPixelsPerFrame
        {
            get => (double)GetValue(NavigatorPixelsPerFrameProperty);
            set => SetValue(NavigatorPixelsPerFrameProperty, value);
        }

        #region Timeline Duration

        /// <summary>
        /// Total frames in the timeline. It defaults to 1, so the first UpdatePixelsPerFrame call
        /// divides by a nonzero value, and each change recomputes NavigatorPixelsPerFrame.
        /// </summary>
        public static readonly DependencyProperty TimelineDurationProperty =
            DependencyProperty.Register(
                name: nameof(TimelineDuration),
                propertyType: typeof(long),
                ownerType: typeof(TimelineNavigator),
                typeMetadata: new PropertyMetadata(1L, new PropertyChangedCallback(OnTimelineDurationChanged))
            );

        public long TimelineDuration
        {
            get => (long)GetValue(TimelineDurationProperty);
            set => SetValue(TimelineDurationProperty, value);
        }

        private static void OnTimelineDurationChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as TimelineNavigator).OnTimelineDurationChanged();
        }

        private void OnTimelineDurationChanged()
        {
            UpdatePixelsPerFrame();
        }

        #endregion Timeline Duration

        #region Timeline Scroll Viewer

        public static readonly DependencyProperty TimelineScrollViewerProperty =
            DependencyProperty.Register(
                name: nameof(TimelineScrollViewer),
                propertyType: typeof(ScrollViewer),
                ownerType: typeof(TimelineNavigator),
                typeMetadata: new PropertyMetadata(null, new PropertyChangedCallback(OnTimelineScrollViewerChanged))
            );

        public ScrollViewer TimelineScrollViewer
        {
            get => (ScrollViewer)GetValue(TimelineScrollViewerProperty);
            set => SetValue(TimelineScrollViewerProperty, value);
        }

        /// <summary>
        /// Moves the ScrollChanged subscription from the old viewer to the new one, so only the
        /// current viewer drives the rectangle and a replaced viewer stops updating this control.
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method.
        /// </summary>
        private static void OnTimelineScrollViewerChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            TimelineNavigator navigator = sender as TimelineNavigator;
            if (e.OldValue != null)
            {
                (e.OldValue as ScrollViewer).ScrollChanged -= new ScrollChangedEventHandler(navigator.TimelineScrollViewerScrollChanged);
            }

            if (e.NewValue != null)
            {
                (e.NewValue as ScrollViewer).ScrollChanged += new ScrollChangedEventHandler(navigator.TimelineScrollViewerScrollChanged);
            }
        }

        /// <summary>
        /// Maps the viewer's offsets and viewport onto the rectangle as fractions of the extent,
        /// capped at 1 so the rectangle never reaches past the navigator. Example: ActualWidth 200,
        /// HorizontalOffset 500, ExtentWidth 2000 and ViewportWidth 400 give Left 50 and Width 40.
        /// </summary>
        private void TimelineScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            Canvas.SetLeft(
                this.Part_NavigatorRect,
                this.ActualWidth * Math.Min(this.TimelineScrollViewer.HorizontalOffset / this.TimelineScrollViewer.ExtentWidth, 1.0)
            );
            Canvas.SetTop(
                this.Part_NavigatorRect,
                this.ActualHeight * Math.Min(this.TimelineScrollViewer.VerticalOffset / this.TimelineScrollViewer.ExtentHeight, 1.0)
            );
            this.Part_NavigatorRect.Width =
                this.ActualWidth * Math.Min(this.TimelineScrollViewer.ViewportWidth / this.TimelineScrollViewer.ExtentWidth, 1.0);
            this.Part_NavigatorRect.Height =
                this.ActualHeight * Math.Min(this.TimelineScrollViewer.ViewportHeight / this.TimelineScrollViewer.ExtentHeight, 1.0);
        }

        #endregion Timeline Scroll Viewer

        #region Timeline Scaling

        /// <summary>
        /// Timeline zoom in pixels per frame, written by the resize handlers. It binds two-way by
        /// default, so a new zoom flows back to the bound source.
        /// </summary>
        public static readonly DependencyProperty TimelinePixelsPerFrameProperty =
            DependencyProperty.Register(
                name: nameof(TimelinePixelsPerFrame),
                propertyType: typeof(double),
                ownerType: typeof(TimelineNavigator),
                typeMetadata: new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );
        public double TimelinePixelsPerFrame
        {
            get => (double)GetValue(TimelinePixelsPerFrameProperty);
            set => SetValue(TimelinePixelsPerFrameProperty, value);
        }

        #endregion Timeline Scaling

        #region Track Navigation

        public static readonly DependencyProperty TimelineAverageTrackHeightProperty =
            DependencyProperty.Register(
                name: nameof(TimelineAverageTrackHeight),
                propertyType: typeof(double),
                ownerType: typeof(TimelineNavigator),
                typeMetadata: new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );
        public double TimelineAverageTrackHeight
        {
            get => (double)GetValue(TimelineAverageTrackHeightProperty);
            set => SetValue(TimelineAverageTrackHeightProperty, value);
        }

        #endregion Track Navigation

        #region Navigator Properties

        /// <summary>
        /// True from a thumb's DragStarted until its DragCompleted, as set by the handlers below.
        /// </summary>
        public static readonly DependencyProperty IsDraggingNavigatorProperty =
            DependencyProperty.Register(
                name: nameof(IsDraggingNavigator),
                propertyType: typeof(bool),
                ownerType: typeof(TimelineNavigator),
                typeMetadata: new PropertyMetadata(false)
            );
        public bool IsDraggingNavigator
        {
            get => (bool)GetValue(IsDraggingNavigatorProperty);
            set => SetValue(IsDraggingNavigatorProperty, value);
        }

        #endregion Navigator Properties

        #endregion Dependeny Properties

        #region Constructors

        public TimelineNavigator()
        {
            this.InitializeComponent();

            // The frame scale depends on ActualWidth, so it must be refreshed whenever this
            // control is resized, not only when TimelineDuration changes.
            this.SizeChanged += new SizeChangedEventHandler(this.TimelineNavigator_SizeChanged);
        }

        #endregion Constructors

        #region Link Timeline Horizontal Position -> Navigator Horizontal Position

        /// <summary>
        /// Example: ActualWidth 200 and TimelineDuration 1000 give 0.2 navigator pixels per frame.
        /// </summary>
        private void UpdatePixelsPerFrame()
        {
            this.NavigatorPixelsPerFrame = this.ActualWidth / this.TimelineDuration;
        }

        /// <summary>
        /// Inverse of the ScrollChanged mapping: an offset of 50 out of 200 navigator pixels,
        /// against an ExtentWidth of 2000, scrolls the viewer to 500.
        /// </summary>
        private void ScrollTimelineFromHorizontalNavigatorOffset(double navigatorOffset)
        {
            double timelineScrollAmount = (navigatorOffset / this.ActualWidth) * this.TimelineScrollViewer.ExtentWidth;
            this.TimelineScrollViewer.ScrollToHorizontalOffset(timelineScrollAmount);
        }

        private void ScrollTimelineFromVerticalNavigatorOffset(double navigatorOffset)
        {
            double timelineScrollAmount = (navigatorOffset / this.ActualHeight) * this.TimelineScrollViewer.ExtentHeight;
            this.TimelineScrollViewer.ScrollToVerticalOffset(timelineScrollAmount);
        }

        #endregion Link Timeline Horizontal Position -> Navigator Horizontal Position

        #region Link Timeline Zoom -> Navigator Horizontal Width

        /// <summary>
        /// Rectangle width divided by navigator pixels per frame gives the number of frames the
        /// viewport should show, and viewport width divided by that gives the zoom. Example: width
        /// 40 at 0.2 is 200 frames, so a 400-pixel viewport gets 2 pixels per frame.
        /// </summary>
        private void UpdateTimelinePixelsPerFrameFromNavigatorWidth(double navigatorWidth)
        {
            double timelineDurationInViewport = navigatorWidth / this.NavigatorPixelsPerFrame;
            this.TimelinePixelsPerFrame = this.TimelineScrollViewer.ViewportWidth / timelineDurationInViewport;
        }

        #endregion Link Timeline Zoom -> Navigator Horizontal Width

        #region Timeline Navigator Event Handlers

        private void TimelineNavigator_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdatePixelsPerFrame();
        }

        #endregion Timeline Navigator Event Handlers

        #region Navigator Event Handlers

        private void NavigatorThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            this.IsDraggingNavigator = true;
        }

        private void NavigatorThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.IsDraggingNavigator = false;
        }

        /// <summary>
        /// The rectangle is not moved here. The proposed Left and Top go to the viewer, and the
        /// ScrollChanged handler then places the rectangle from the viewer's actual offsets.
        /// </summary>
        private void NavigatorMoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double horizontalOffset = Canvas.GetLeft(this.Part_NavigatorRect) + e.HorizontalChange;
            this.ScrollTimelineFromHorizontalNavigatorOffset(horizontalOffset);

            double verticalOffset = Canvas.GetTop(this.Part_NavigatorRect) + e.VerticalChange;
            this.ScrollTimelineFromVerticalNavigatorOffset(verticalOffset);
        }

        /// <summary>
        /// Dragging the left edge moves the start and changes the width by the opposite amount, so
        /// the right edge stays put. The start is taken as a frame first, then the zoom is updated,
        /// and the offset is that frame times the new zoom, so these steps must run in this order.
        /// Example: Left 50, change +10, width 40, 0.2 pixels per frame and a 400-pixel viewport
        /// give frame 300, width 30 (150 frames), zoom about 2.67 and offset 800.
        /// </summary>
        private void NavigatorResizeLeftThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double rightLeft = (Canvas.GetLeft(this.Part_NavigatorRect) + e.HorizontalChange) / this.NavigatorPixelsPerFrame;

            double width = this.Part_NavigatorRect.Width - e.HorizontalChange;
            this.UpdateTimelinePixelsPerFrameFromNavigatorWidth(width);

            this.TimelineScrollViewer.ScrollToHorizontalOffset(rightLeft * this.TimelinePixelsPerFrame);
        }

        /// <summary>
        /// Dragging the right edge keeps the start frame fixed and only widens or narrows the
        /// rectangle. The viewer is then scrolled so that the same frame stays at the left of the
        /// viewport under the new zoom.
        /// </summary>
        private void NavigatorResizeRightThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double rightLeft = Canvas.GetLeft(this.Part_NavigatorRect) / this.NavigatorPixelsPerFrame;

            double width = this.Part_NavigatorRect.Width + e.HorizontalChange;
            this.UpdateTimelinePixelsPerFrameFromNavigatorWidth(width);
            this.TimelineScrollViewer.ScrollToHorizontalOffset(rightLeft * this.TimelinePixelsPerFrame);
        }

        #endregion Navigator Event Handlers
    }
}
