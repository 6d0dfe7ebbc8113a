/*
 * Attaches to a ScrollViewer and, after a zoom change, scrolls it to an offset computed from the
 * playhead position. The behavior forwards PixelsPerFrame changes to ZoomOnPlayheadBehaviorLogic,
 * which stores the old and new zoom in the offset calculator and marks work as pending; the scroll
 * itself waits for LayoutUpdated, after measure and arrange have run. On that pass the logic skips
 * if the navigator is being dragged or a one-shot suppression is armed, otherwise it reads offset,
 * viewport, playhead left and duration through the behavior, gets a new offset from the calculator
 * and scrolls to it.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class ZoomOnPlayheadBehavior : Behavior<ScrollViewer>, IZoomOnPlayheadDataProvider
    {
        /// <summary>
        /// Playhead whose thumb's Canvas.Left supplies the playhead position read in GetData.
        /// </summary>
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(nameof(Target), typeof(SelectionPlayhead), typeof(ZoomOnPlayheadBehavior));

        /// <summary>
        /// Zoom level, default 0; its change callback forwards the old and new values to the logic.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(ZoomOnPlayheadBehavior), new PropertyMetadata(0.0, OnPixelsPerFrameChanged));

        /// <summary>
        /// Setting this false skips the next zoom's re-scroll once; the callback copies the value
        /// into the logic.
        /// </summary>
        public static readonly DependencyProperty ShouldZoomCenterOnPlayheadProperty =
            DependencyProperty.Register(nameof(ShouldZoomCenterOnPlayhead), typeof(bool), typeof(ZoomOnPlayheadBehavior), new PropertyMetadata(true, OnShouldZoomCenterOnPlayheadChanged));

        /// <summary>
        /// While true, a pending zoom adjustment is dropped rather than applied.
        /// </summary>
        public static readonly DependencyProperty IsDraggingNavigatorProperty =
            DependencyProperty.Register(nameof(IsDraggingNavigator), typeof(bool), typeof(ZoomOnPlayheadBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Holds the decision logic; this behavior is passed to it as the data provider.
        /// </summary>
        private readonly ZoomOnPlayheadBehaviorLogic _behaviorLogic;

        public ZoomOnPlayheadBehavior()
        {
            _behaviorLogic = new ZoomOnPlayheadBehaviorLogic(this);
        }

        public SelectionPlayhead Target
        {
            get { return (SelectionPlayhead)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        public Double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        private static void OnPixelsPerFrameChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ZoomOnPlayheadBehavior)?._behaviorLogic.UpdatePixelsPerFrame((double)e.OldValue, (double)e.NewValue);
        }

        public bool ShouldZoomCenterOnPlayhead
        {
            get { return (bool)GetValue(ShouldZoomCenterOnPlayheadProperty); }
            set { SetValue(ShouldZoomCenterOnPlayheadProperty, value); }
        }

        /// <summary>
        /// Copying the value arms or disarms the one-shot suppression consumed in
        /// RecalculateOffset.
        /// </summary>
        private static void OnShouldZoomCenterOnPlayheadChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ZoomOnPlayheadBehavior)sender)._behaviorLogic.ShouldZoomOnPlayhead = (bool)e.NewValue;
        }

        public bool IsDraggingNavigator
        {
            get { return (bool)GetValue(IsDraggingNavigatorProperty); }
            set { SetValue(IsDraggingNavigatorProperty, value); }
        }

        public bool GetIsDraggingNavigator()
        {
            return IsDraggingNavigator;
        }

        /// <summary>
        /// Called by the logic with the calculator's result.
        /// </summary>
        public void SetUpdatedScrollViewerHorizontalOffset(double newOffset)
        {
            AssociatedObject.ScrollToHorizontalOffset(newOffset);
        }

        /// <summary>
        /// Returning null, when there is no Target or the DataContext is not a TimelineViewModel,
        /// makes the logic skip this pass.
        /// </summary>
        public ZoomOnPlayheadData GetData()
        {
            TimelineViewModel viewModel = AssociatedObject.DataContext as TimelineViewModel;
            ScrollViewer scrollViewer = AssociatedObject;

            if (Target == null || viewModel == null || scrollViewer == null)
            {
                return null;
            }

            // PlayheadPosition is the thumb's Canvas.Left in pixels, which is NaN if it was never
            // set.
            return new ZoomOnPlayheadData
            {
                ScrollViewerHorizontalOffset = scrollViewer.HorizontalOffset,
                ScrollViewerViewportWidth = scrollViewer.ViewportWidth,
                PlayheadPosition = Canvas.GetLeft(Target.PlayheadThumb),
                TimelineDuration = viewModel.Duration
            };
        }

        /// <summary>
        /// Layout passes drive the recalculation; PixelsPerFrame changes only mark work as pending.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.LayoutUpdated += OnLayoutUpdated;
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            //after the UI cleans things up with measuring/arranging,
            //See if we need to adjust the horizontal offset for zooming.
            _behaviorLogic.RecalculateOffset();

            // Once the logic has used up a one-shot suppression, bring the property back in line
            // so the next false is seen as a change.
            if (!ShouldZoomCenterOnPlayhead && _behaviorLogic.ShouldZoomOnPlayhead)
            {
                // SetCurrentValue changes the value without replacing any binding set on the
                // property.
                SetCurrentValue(ShouldZoomCenterOnPlayheadProperty, true);
            }
        }
    }

    /// <summary>
    /// Takes its data and offset math through interfaces, so the WPF behavior is only one possible
    /// provider.
    /// </summary>
    public class ZoomOnPlayheadBehaviorLogic
    {
        /// <summary>
        /// Tolerance below which an old/new PixelsPerFrame pair counts as unchanged.
        /// </summary>
        public static readonly double EpsilonForDoubleComparison = 1e-09;

        private readonly IZoomOnPlayheadDataProvider _dataProvider;
        private readonly ITimelineScrollOffsetCalculator _scrollOffsetCalculator;
        /// <summary>
        /// Set by a real zoom change and cleared by the next RecalculateOffset, whatever that
        /// call's outcome.
        /// </summary>
        private bool _pixelsPerFrameChanged;

        public ZoomOnPlayheadBehaviorLogic(IZoomOnPlayheadDataProvider dataProvider)
            : this(dataProvider, new TimelineScrollOffsetCalculator())
        {
        }

        /// <summary>
        /// False means the next pending recalculation is skipped, and this flips back to true.
        /// </summary>
        public bool ShouldZoomOnPlayhead { get; set; } = true;

        public ZoomOnPlayheadBehaviorLogic(IZoomOnPlayheadDataProvider dataProvider, ITimelineScrollOffsetCalculator offsetCalculator)
        {
            _dataProvider = dataProvider;
            _scrollOffsetCalculator = offsetCalculator;

            // Set once at construction to 100; nothing here changes it later.
            _scrollOffsetCalculator.SetPixelBufferPastLimitingFactor(100);
        }

        public void UpdatePixelsPerFrame(double oldValue, double newValue)
        {
            // E.g. old 2.0 and new 2.0000000001 differ by 1e-10, which is under the epsilon, so
            // nothing is recorded and no scroll follows.
            double changeInValue = Math.Abs(oldValue - newValue);
            if (changeInValue < EpsilonForDoubleComparison)
            {
                return;
            }

            // Later changes overwrite both values: if zoom goes 1 to 2, then 2 to 4 before a
            // layout pass, the calculator ends with previous 2 and current 4.
            _scrollOffsetCalculator.SetPreviousPixelsPerFrame(oldValue);
            _scrollOffsetCalculator.SetCurrentPixelsPerFrame(newValue);

            _pixelsPerFrameChanged = true;
        }

        public void RecalculateOffset()
        {
            if (!_pixelsPerFrameChanged)
            {
                return;
            }

            // Cleared before the early exits below, so a skipped zoom is dropped, not retried on a
            // later layout pass.
            _pixelsPerFrameChanged = false;

            if (_dataProvider.GetIsDraggingNavigator())
            {
                return;
            }

            // Consumes the one-shot suppression: this zoom is skipped and the next one proceeds.
            if (!ShouldZoomOnPlayhead)
            {
                ShouldZoomOnPlayhead = true;
                return;
            }

            ZoomOnPlayheadData data = _dataProvider.GetData();
            // Missing target or view model skips the pass; the pending flag is already cleared.
            if (data == null)
            {
                return;
            }

            // Duration and viewport are read fresh on each pass, unlike the zoom pair set in
            // UpdatePixelsPerFrame.
            _scrollOffsetCalculator.SetTimelineDuration(data.TimelineDuration);
            _scrollOffsetCalculator.SetViewportWidth(data.ScrollViewerViewportWidth);

            double updatedOffset = _scrollOffsetCalculator.GetUpdatedOffset(
                data.ScrollViewerHorizontalOffset,
                data.PlayheadPosition);

            _dataProvider.SetUpdatedScrollViewerHorizontalOffset(updatedOffset);
        }
    }

    /// <summary>
    /// Snapshot of layout values taken by GetData for one recalculation.
    /// </summary>
    public class ZoomOnPlayheadData
    {
        public double PlayheadPosition { get; set; }
        public double ScrollViewerViewportWidth { get; set; }
        public double ScrollViewerHorizontalOffset { get; set; }
        public long TimelineDuration { get; set; }
    }
}
