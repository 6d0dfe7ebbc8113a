/*
 * Turns Thumb drag gestures into whole-frame moves of the IPathEditMovableObject in the
 * DataContext. On drag start it stores an anchor: the mouse position relative to the enclosing
 * Timeline and the object's reference frame. Each DragDelta converts the horizontal mouse offset
 * from that anchor into frames and passes it to Drag. The anchor is shifted whenever the object's
 * reference frame changes or the parent ScrollViewer scrolls, so the offset is always measured
 * from the object's current position. The scroll handler is registered only between DragStarted
 * and DragCompleted.
 */
using InteropDependencies.PathEdit;
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.PathEdit
{
    public class PathEditKeyframeMover : Behavior<Thumb>
    {
        /// <summary>
        /// Horizontal pixels per frame, used as the divisor that turns mouse pixels into frames, so
        /// it must be nonzero; it defaults to 1.0.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(PathEditKeyframeMover),
                new PropertyMetadata(1.0));

        public double PixelsPerFrame
        {
            get => (double)GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        private IPathEditMovableObject _movableObject => AssociatedObject.DataContext as IPathEditMovableObject;

        private Point _prevMousePosition;
        private long _prevReferenceFrame;

        private ScrollViewer _parentScrollViewer;

        private Visual? _timelineVisual;
        /// <summary>
        /// Looked up once on first use and then cached; it is null if the Thumb has no Timeline
        /// ancestor.
        /// </summary>
        private Visual TimelineVisual
        {
            get
            {
                if (_timelineVisual == null)
                    _timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>();
                return _timelineVisual;
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.DragStarted += OnDragStarted;
            AssociatedObject.DragDelta += OnDragDelta;
            AssociatedObject.DragCompleted += OnDragCompleted;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DragStarted -= OnDragStarted;
            AssociatedObject.DragDelta -= OnDragDelta;
            AssociatedObject.DragCompleted -= OnDragCompleted;
        }

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if (_movableObject == null)
                return;

            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
            _prevReferenceFrame = _movableObject.GetReferenceFrameForMove();

            _movableObject.StartDrag();

            // The ScrollViewer is looked up again on each drag start, and handledEventsToo makes
            // scroll events that were already handled still adjust the anchor.
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            if (_parentScrollViewer != null)
                _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), handledEventsToo: true);
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_movableObject == null)
                return;

            // When Drag has moved the object, the anchor follows it. Example: the anchor X is 200,
            // the reference frame is 100 and PixelsPerFrame is 4; if the object is now at 105, the
            // anchor becomes 200 + 5 × 4 = 220.
            if (_movableObject.GetReferenceFrameForMove() != _prevReferenceFrame)
            {
                _prevMousePosition.X += (_movableObject.GetReferenceFrameForMove() - _prevReferenceFrame) * PixelsPerFrame;
                _prevReferenceFrame = _movableObject.GetReferenceFrameForMove();
            }

            var currentMousePosition = TimelineVisual.GetRelativeMousePosition();
            var d = currentMousePosition - _prevMousePosition;
            // Convert.ToInt64 rounds to the nearest integer, with ties going to even. With the
            // anchor at 220 and the mouse at 230, d.X is 10, 10 / 4 = 2.5, and frameDelta becomes
            // 2.
            long frameDelta = Convert.ToInt64(d.X / PixelsPerFrame);

            _movableObject.Drag(frameDelta);
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The handler is removed before the null check, so it is detached even when the
            // DataContext is no longer movable.
            if (_parentScrollViewer != null)
                _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));

            if (_movableObject == null)
                return;

            _movableObject.EndDrag();
        }

        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling shifts the anchor by the scroll amount. After a 30 px scroll, an anchor of
            // 220 becomes 190, so a mouse that stays still at 220 now reads as 30 px of drag.
            _prevMousePosition.X -= e.HorizontalChange;
        }
    }
}
