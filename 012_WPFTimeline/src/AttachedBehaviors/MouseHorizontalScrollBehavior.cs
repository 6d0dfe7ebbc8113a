/*
 * Lets the user pan a ScrollViewer sideways by holding the middle mouse button over the element
 * this behavior is attached to. OnAttached subscribes four mouse handlers on that element, and
 * OnDetaching removes them again. A middle press sets the dragging flag and records the pointer's
 * X. Each later move shifts TargetScrollViewer's horizontal offset against the pointer step and
 * then takes the current X as the new start. Releasing the middle button, a move that finds it
 * already released, or the pointer leaving the element clears the flag, so only a new press starts
 * another pan.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Input;

namespace WPFTimeline.AttachedBehaviors
{

    public class MouseHorizontalScrollBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// The ScrollViewer that gets panned; it defaults to null and must be set before a middle
        /// drag moves the mouse, because the move handler calls it directly.
        /// </summary>
        public static readonly DependencyProperty TargetScrollViewerProperty =
                    DependencyProperty.Register("TargetScrollViewer", typeof(ScrollViewer), typeof(MouseHorizontalScrollBehavior),
                        new PropertyMetadata(null));

        public ScrollViewer TargetScrollViewer
        {
            get { return (ScrollViewer)GetValue(TargetScrollViewerProperty); }
            set { SetValue(TargetScrollViewerProperty, value); }
        }

        /// <summary>
        /// Holds AssociatedObject so that OnDetaching removes the handlers from the same element
        /// they were added to.
        /// </summary>
        private UIElement _attachedElement;

        /// <summary>
        /// True only between a middle press and the release, leave or released-button move that
        /// ends the pan.
        /// </summary>
        private bool _dragging;
        /// <summary>
        /// X in the attached element's coordinates, taken at the press and replaced after every
        /// move that scrolled.
        /// </summary>
        private double _startX;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            // AddHandler without handledEventsToo, so mouse events already marked handled by a
            // child never reach these handlers.
            _attachedElement.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(AttachedElementMouseDown));
            _attachedElement.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(AttachedElementMouseUp));
            _attachedElement.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(AttachedElementMouseEventHandler));
            _attachedElement.AddHandler(UIElement.MouseLeaveEvent, new MouseEventHandler(AttachedElementMouseLeaveHandler));
        }

        protected override void OnDetaching()
        {
            // Fresh delegate instances still match the ones added, because delegates compare equal
            // by target and method.
            _attachedElement.RemoveHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(AttachedElementMouseDown));
            _attachedElement.RemoveHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(AttachedElementMouseUp));
            _attachedElement.RemoveHandler(UIElement.MouseMoveEvent, new MouseEventHandler(AttachedElementMouseEventHandler));
            _attachedElement.RemoveHandler(UIElement.MouseLeaveEvent, new MouseEventHandler(AttachedElementMouseLeaveHandler));
        }

        private void AttachedElementMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the middle button starts a pan; left and right presses pass through with
            // Handled left false.
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                _dragging = true;
                // The start point is taken at the press and advanced on each move, so each move
                // scrolls by the step since the last move, not by the total distance from the press.
                _startX = e.GetPosition(_attachedElement).X;
                e.Handled = true;
            }
        }

        private void AttachedElementMouseUp(object sender, MouseButtonEventArgs e)
        {
            // ChangedButton is the button that went up, so releasing the left or right button
            // during a middle pan keeps the pan going.
            if (_dragging && e.ChangedButton == MouseButton.Middle)
            {
                _dragging = false;
                e.Handled = true;
            }
        }

        private void AttachedElementMouseEventHandler(object sender, MouseEventArgs e)
        {
            if (!_dragging || e.RoutedEvent != UIElement.MouseMoveEvent)
            {
                return;
            }

            // Ends a pan whose middle release never reached this element, for example when the
            // button was let go elsewhere.
            if (e.MiddleButton == MouseButtonState.Released)
            {
                _dragging = false;
                e.Handled = true;
                return;
            }

            double currentX = e.GetPosition(_attachedElement).X;
            // Example: start X 100, current X 112 gives delta 12; an offset of 300 becomes 288, so
            // the content follows the pointer as if it were being dragged.
            double delta = currentX - _startX;

            // Moves with no horizontal change leave the offset, the start point and Handled
            // untouched.
            if (delta != 0)
            {
                TargetScrollViewer.ScrollToHorizontalOffset(TargetScrollViewer.HorizontalOffset - delta);
                _startX = currentX;
                e.Handled = true;
            }
        }

        private void AttachedElementMouseLeaveHandler(object sender, MouseEventArgs e)
        {
            // Leaving the element ends the pan, and coming back does not resume it without a new
            // middle press.
            if (_dragging)
            {
                _dragging = false;
                e.Handled = true;
            }
        }
    }
}
