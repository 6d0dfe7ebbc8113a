/*
 * Keeps a moving playhead in view. Whenever the bound playhead frame changes, the visible frame
 * range of the attached ScrollViewer is computed from its horizontal offset, viewport width and
 * pixels per frame. If the playhead lies outside that range, the viewer jumps so the playhead sits
 * just inside the left edge. Only the playhead property has a change callback; the drag flags and
 * pixels per frame are read as conditions and inputs when it fires.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    internal class ScrollWhenPlayheadPlaysOutsideBehavior : Behavior<ScrollViewer>
    {
        private ScrollViewer _attachedScrollViewer;

        protected override void OnAttached()
        {
            _attachedScrollViewer = AssociatedObject;
        }

        public long PlayheadFrame
        {
            get => (long)GetValue(PlayheadFrameProperty);
            set => SetValue(PlayheadFrameProperty, value);
        }

        public bool IsDragging
        {
            get => (bool)GetValue(IsDraggingProperty);
            set => SetValue(IsDraggingProperty, value);
        }

        public bool IsDraggingNavigator
        {
            get => (bool)GetValue(IsDraggingNavigatorProperty);
            set => SetValue(IsDraggingNavigatorProperty, value);
        }

        public double PixelsPerFrame
        {
            get => (double)GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        public static readonly DependencyProperty PlayheadFrameProperty =
            DependencyProperty.Register(
            nameof(PlayheadFrame), typeof(long), typeof(ScrollWhenPlayheadPlaysOutsideBehavior)
            , new FrameworkPropertyMetadata(0L, Update));
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.Register(
            nameof(IsDragging), typeof(bool), typeof(ScrollWhenPlayheadPlaysOutsideBehavior)
            , new PropertyMetadata(false));
        public static readonly DependencyProperty IsDraggingNavigatorProperty =
            DependencyProperty.Register(
            nameof(IsDraggingNavigator), typeof(bool), typeof(ScrollWhenPlayheadPlaysOutsideBehavior)
            , new PropertyMetadata(false));
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(
            nameof(PixelsPerFrame), typeof(double), typeof(ScrollWhenPlayheadPlaysOutsideBehavior)
            , new PropertyMetadata(0.0));

        private static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ScrollWhenPlayheadPlaysOutsideBehavior) d).UpdateValues();
        }

        private void UpdateValues()
        {
            // Holding Shift counts as panning. Like dragging, navigator dragging or mouse capture
            // inside the viewer, it leaves the scroll position to the user.
            var panning = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            if (_attachedScrollViewer != null && !IsDragging && !IsDraggingNavigator &&
                !_attachedScrollViewer.IsMouseCaptureWithin && !panning)
            {
                var horizontalOffset = _attachedScrollViewer.HorizontalOffset;
                // Frames are truncated to whole numbers. With 2 pixels per frame, offset 200 and
                // width 400, the visible range is 100 to 300.
                long minFrame = (long)(horizontalOffset / PixelsPerFrame);
                long maxFrame = (long)((horizontalOffset + _attachedScrollViewer.ViewportWidth) / PixelsPerFrame);
                if (PlayheadFrame > maxFrame || PlayheadFrame < minFrame)
                {
                    // Scroll so the playhead lands 5% of the visible frame count from the left
                    // edge: playhead 310 in the range above gives (310 - 200 * 0.05) * 2 = 600
                    // pixels.
                    _attachedScrollViewer.ScrollToHorizontalOffset((PlayheadFrame - (maxFrame - minFrame) * 0.05) * PixelsPerFrame);
                }
            }
        }
    }
}
