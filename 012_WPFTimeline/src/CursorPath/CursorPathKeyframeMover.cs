/*
 * Converts Thumb drag gestures into whole-frame deltas for the object in the thumb's DataContext,
 * calling its StartDrag, Drag and EndDrag in that order. At drag start it stores a baseline made
 * of the mouse position relative to the enclosing Timeline and the object's reference frame. Each
 * delta divides the horizontal mouse distance from that baseline by PixelsPerFrame. The baseline
 * moves along when the object's reference frame changes and when the parent ScrollViewer scrolls,
 * so each Drag receives the offset still left between the pointer and the object's current
 * position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.CursorPath
{
    public class CursorPathKeyframeMover : Behavior<Thumb>
    {
        private Point _prevMousePosition;
        /// <summary>
        /// Object's reference frame at the last baseline update; each delta compares against it to
        /// detect that the object has actually moved.
        /// </summary>
        private long _prevReferenceFrame;
        private ScrollViewer _parentScrollViewer;
        private System.Windows.Media.Visual _timelineVisual;

        private ICursorPathMovableObject _movableObject => AssociatedObject.DataContext as ICursorPathMovableObject;

        /// <summary>
        /// Cached once found; while no Timeline ancestor exists, the tree walk repeats on every
        /// access.
        /// </summary>
        private System.Windows.Media.Visual TimelineVisual =>
            _timelineVisual ?? (_timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>());

        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(
                "PixelsPerFrame",
                typeof(double),
                typeof(CursorPathKeyframeMover),
                new PropertyMetadata(1.0));

        public double PixelsPerFrame
        {
            get => (double) GetValue(PixelsPerFrameProperty);
            set => SetValue(PixelsPerFrameProperty, value);
        }

        #region IAttached Members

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

        #endregion

        #region Event Handlers

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if (_movableObject == null)
            {
                return;
            }

            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
            _prevReferenceFrame = _movableObject.GetReferenceFrameForMove();
            _movableObject.StartDrag();

            //add listener to start a drag if the view is being scrolled.
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            if (_parentScrollViewer != null)
            {
                _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent,
                    new ScrollChangedEventHandler(ParentScrollChanged), true); //use handledeventstoo to get events
                                                                               // that are already handled by a child element like scrollviewer
            }
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_movableObject == null)
            {
                return;
            }

            // Once the object has moved, the baseline advances by the same number of pixels. With
            // 10 pixels per frame, baseline 100 and reference frame 50, a pointer at 135 gives
            // 3.5, which Convert.ToInt64 rounds to even as 4. After the object reaches frame 54
            // the baseline becomes 140, so the same pointer gives -0.5, rounded to 0, and the
            // object is not pushed further.
            if (_movableObject.GetReferenceFrameForMove() != _prevReferenceFrame)
            {
                _prevMousePosition.X +=
                    (_movableObject.GetReferenceFrameForMove() - _prevReferenceFrame) * PixelsPerFrame;
                _prevReferenceFrame = _movableObject.GetReferenceFrameForMove();
            }

            var movement = TimelineVisual.GetRelativeMousePosition() - _prevMousePosition;
            var frameDelta = Convert.ToInt64(movement.X / PixelsPerFrame);

            _movableObject.Drag(frameDelta);
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // A new delegate instance still removes the handler added in OnDragStarted, because
            // delegates compare equal by target and method.
            if (_parentScrollViewer != null)
            {
                _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                    new ScrollChangedEventHandler(ParentScrollChanged));
            }

            if (_movableObject == null)
            {
                return;
            }

            _movableObject.EndDrag();
        }

        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // A horizontal scroll of +30 pixels lowers the baseline by 30, which adds 30 pixels to
            // the movement computed in the next delta.
            _prevMousePosition.X -= e.HorizontalChange;
        }

        #endregion
    }
}
