using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Two-way bridge between the ScrollViewer's horizontal and vertical viewport and the
    /// TimelineViewModel's frame-based viewport, plus scroll requests that come from the view
    /// model.
    /// </summary>
    internal class ScrollViewerVMViewportBehavior : Behavior<ScrollViewer>
    {
        /// <summary>
        /// No default value is given, so this is 0.0 until it is bound. A desired start frame then
        /// scrolls to offset 0.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(
            "PixelsPerFrame", typeof(double), typeof(ScrollViewerVMViewportBehavior));

        /// <summary>
        /// The coerce callback lets setting an unchanged value still trigger a scroll.
        /// </summary>
        public static readonly DependencyProperty ViewModelDesiredViewportStartFrameProperty =
            DependencyProperty.Register(
                "ViewModelDesiredViewportStartFrame",
                typeof(long),
                typeof(ScrollViewerVMViewportBehavior),
                new PropertyMetadata(
                    (long)0,
                    OnViewModelDesiredViewportStartFrameChanged,
                    CoerceViewModelDesiredViewportStartFrameCallBack));

        private ScrollViewer _attachedObject;

        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        public long ViewModelDesiredViewportStartFrame
        {
            get { return (long)GetValue(ViewModelDesiredViewportStartFrameProperty); }
            set { SetValue(ViewModelDesiredViewportStartFrameProperty, value); }
        }

        protected override void OnAttached()
        {
            _attachedObject = AssociatedObject;

            _attachedObject.ScrollChanged += AttachedObjectScrollChanged;
            _attachedObject.LayoutUpdated += AttachedObjectLayoutUpdated;
        }

        protected override void OnDetaching()
        {
            // Mirrors OnAttached so the ScrollViewer holds no reference to this behavior after
            // detach.
            _attachedObject.ScrollChanged -= AttachedObjectScrollChanged;
            _attachedObject.LayoutUpdated -= AttachedObjectLayoutUpdated;
            base.OnDetaching();
        }

        /// <summary>
        /// A hard cast: a DataContext that is not a TimelineViewModel throws here instead of giving
        /// null.
        /// </summary>
        private TimelineViewModel ViewModel => (TimelineViewModel)_attachedObject.DataContext;

        private void AttachedObjectScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Skips vertical-only scrolls and a non-positive PixelsPerFrame, which would make the
            // frame division meaningless.
            if ((ViewModel == null) || ViewModel.PixelsPerFrame <= 0 || e.HorizontalChange == 0)
                return;

            UpdateViewportProperties();
        }

        private void AttachedObjectLayoutUpdated(object sender, System.EventArgs e)
        {
            // This second event handler is needed in addition to the above (AttachedObjectScrollChanged)
            // because the ViewModel.PixelsPerFrame may change without any change to the ScrollViewer
            // and if we don't send the new values of ViewportStartFrame and ViewportEndFrame
            // then the media thumbnails won't be updated.
            UpdateViewportProperties();
        }

        /// <summary>
        /// Uses the view model's PixelsPerFrame, not the dependency property of the same name.
        /// </summary>
        private void UpdateViewportProperties()
        {
            if (_attachedObject == null || ViewModel == null) return;
            UpdateViewportProperties(ViewModel.PixelsPerFrame);
        }

        private void UpdateViewportProperties(double pixelsPerFrame)
        {
            // Fix intermittent crash by checking _attachedObject for null. Crash only
            // occurs sometimes and we cannot repro so we don't know how this is happening.
            // Early exit here should be OK if we rarely get here and if we know we are going
            // to exit.
            if (_attachedObject == null || pixelsPerFrame <= 0) return;

            // Convert.ToInt64 rounds half to even. For example, an offset of 250 px at 10 px per
            // frame gives 25, and 255 px at 10 px gives 25.5, which rounds to 26.
            long newStartFrame = System.Convert.ToInt64(_attachedObject.HorizontalOffset / pixelsPerFrame);
            // The end frame covers the whole visible width: (250 + 500) / 10 gives frame 75.
            long newEndFrame = System.Convert.ToInt64((_attachedObject.HorizontalOffset + _attachedObject.ViewportWidth) / pixelsPerFrame);
            // Each assignment is guarded so unchanged values raise no notifications, because this
            // runs on every layout pass.
            if (ViewModel.ViewportStartFrame != newStartFrame)
            {
                ViewModel.ViewportStartFrame = newStartFrame;
            }
            if (ViewModel.ViewportEndFrame != newEndFrame)
            {
                ViewModel.ViewportEndFrame = newEndFrame;
            }

            // The vertical offsets are kept in pixels, not in frames.
            double topOffset = _attachedObject.VerticalOffset;
            if (ViewModel.ViewportTopOffset != topOffset)
            {
                ViewModel.ViewportTopOffset = topOffset;
            }

            double bottomOffset = topOffset + _attachedObject.ViewportHeight;
            if (ViewModel.ViewportBottomOffset != bottomOffset)
            {
                ViewModel.ViewportBottomOffset = bottomOffset;
            }

            // Assigned without a change check, unlike the other view model values.
            ViewModel.ViewportExtentHeight = _attachedObject.ExtentHeight;
        }

        private static void OnViewModelDesiredViewportStartFrameChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ScrollViewerVMViewportBehavior)sender).OnViewModelDesiredViewportStartFrameChanged();
        }

        /// <summary>
        /// A dependency property does not raise its changed callback when the new value equals the
        /// old one. Firing here when the incoming value matches the current one makes a repeated
        /// request scroll again, for example after the user has scrolled away.
        /// </summary>
        private static object CoerceViewModelDesiredViewportStartFrameCallBack(DependencyObject sender, object value)
        {
            var beh = sender as ScrollViewerVMViewportBehavior;
            if (beh != null && (long)value == beh.ViewModelDesiredViewportStartFrame)
            {
                beh.OnViewModelDesiredViewportStartFrameChanged();
            }

            return value;
        }

        private void OnViewModelDesiredViewportStartFrameChanged()
        {
            // Fix intermittent crash by checking _attachedObject for null. Crash only
            // occurs sometimes and we cannot repro so we don't know how this is happening.
            // Early exit here should be OK if we rarely get here and if we know we are going
            // to exit.
            if (_attachedObject == null) return;

            // Frames are converted back to pixels; for example, frame 25 at 10 px per frame
            // scrolls to offset 250.
            double scrollOffset = ViewModelDesiredViewportStartFrame * PixelsPerFrame;
            _attachedObject.ScrollToHorizontalOffset(scrollOffset);
        }
    }
}
