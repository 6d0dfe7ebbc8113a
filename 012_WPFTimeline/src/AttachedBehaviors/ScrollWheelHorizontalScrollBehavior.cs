/*
 * Scrolls a bound ScrollViewer sideways when the mouse wheel turns with Shift held over the
 * attached element. The handler is added on attach and removed on detach, and it does nothing
 * until TargetScrollViewer is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{
    public class ScrollWheelHorizontalScrollBehavior:Behavior<UIElement>
    {
        public static readonly DependencyProperty TargetScrollViewerProperty = DependencyProperty.Register("TargetScrollViewer", typeof(ScrollViewer), typeof(ScrollWheelHorizontalScrollBehavior), new PropertyMetadata(null));
        private UIElement _attachedElement;

        public ScrollViewer TargetScrollViewer
        {
            get { return (ScrollViewer)GetValue(TargetScrollViewerProperty); }
            set { SetValue(TargetScrollViewerProperty, value); }
        }
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // Passing true makes the handler run even after child controls have already handled
            // the wheel event.
            _attachedElement.AddHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(AttachedElementMouseWheel), true);
        }

        protected override void OnDetaching()
        {
            _attachedElement.RemoveHandler(UIElement.MouseWheelEvent, new MouseWheelEventHandler(AttachedElementMouseWheel));
        }

        private void AttachedElementMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (TargetScrollViewer == null)
            {
                return;
            }
            //abort if shift key is not pressed
            var modifierKey = (Keyboard.Modifiers & ModifierKeys.Shift);
            if (modifierKey == 0)
            {
                return;
            }

            // Subtracting Delta moves the view left on a forward roll: at offset 300, a Delta of
            // 120 gives 180.
            TargetScrollViewer.ScrollToHorizontalOffset(TargetScrollViewer.HorizontalOffset - e.Delta);
            // Marking the event handled keeps listeners further up the route that lack
            // handledEventsToo from also scrolling.
            e.Handled = true;
        }

    }
}
