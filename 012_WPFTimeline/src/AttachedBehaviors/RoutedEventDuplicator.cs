/*
 * Listens for a configurable routed event on the element the behavior is attached to and re-raises
 * the same event arguments on a second element, TargetElement. The handler is registered so it
 * fires even for events already marked handled. Setting RoutedEvent removes the handler for the
 * previous event and adds one for the new event, and OnAttached adds it for a value set before
 * attachment. The Handled flag is cleared while the event runs on the target and restored
 * afterwards.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{

    public class RoutedEventDuplicator : Behavior<UIElement>
    {
        private UIElement _attachedElement;

        /// <summary>
        /// Stores the element here because the property-change callback can run before attachment,
        /// when there is no element yet and adding a handler is skipped.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            AddHandlerForRoutedEvent();
        }

        public RoutedEvent RoutedEvent
        {
            get { return (RoutedEvent)GetValue(RoutedEventProperty); }
            set { SetValue(RoutedEventProperty, value); }
        }

        // Using a DependencyProperty as the backing store for RoutedEvent.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty RoutedEventProperty =
            DependencyProperty.Register("RoutedEvent", typeof(RoutedEvent), typeof(RoutedEventDuplicator), new PropertyMetadata(null, OnRoutedEventChanged));

        /// <summary>
        /// Runs on every change of RoutedEvent, so the behavior only ever listens to the current
        /// event.
        /// </summary>
        private static void OnRoutedEventChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as RoutedEventDuplicator).RemoveHandlerForRoutedEvent((RoutedEvent)e.OldValue);
            (sender as RoutedEventDuplicator).AddHandlerForRoutedEvent();
        }

        private void RemoveHandlerForRoutedEvent(RoutedEvent e)
        {
            if (e != null && _attachedElement != null)
            {
                // A fresh delegate still removes the earlier one, because delegates compare equal
                // by target and method.
                _attachedElement.RemoveHandler(e, new RoutedEventHandler(AttachedElementEventHandler));
            }
        }

        private void AddHandlerForRoutedEvent()
        {
            if (RoutedEvent != null && _attachedElement != null)
            {
                // The third argument, true, makes the handler run even when an earlier handler
                // already set Handled.
                _attachedElement.AddHandler(RoutedEvent, new RoutedEventHandler(AttachedElementEventHandler), true);
            }
        }

        public UIElement TargetElement
        {
            get { return (UIElement)GetValue(TargetElementProperty); }
            set { SetValue(TargetElementProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TargetElement.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TargetElementProperty =
            DependencyProperty.Register("TargetElement", typeof(UIElement), typeof(RoutedEventDuplicator), new PropertyMetadata(null));


        private void AttachedElementEventHandler(object sender, RoutedEventArgs e)
        {
            // With no target set, the event is ignored.
            if (TargetElement == null) return;

            bool isHandled = e.Handled;
            // A handled event would skip ordinary handlers on the target, so the flag is cleared
            // before raising.
            if (e.Handled) e.Handled = false;
            TargetElement.RaiseEvent(e);
            // Restores the flag so the rest of the original route still sees the event as handled.
            if (isHandled) e.Handled = true;
        }
    }
}
