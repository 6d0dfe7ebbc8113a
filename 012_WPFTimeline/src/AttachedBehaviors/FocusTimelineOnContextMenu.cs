/*
 * Gives keyboard focus to the attached element whenever a context menu opens on it or on any
 * child.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{
    public class FocusTimelineOnContextMenu : Behavior<FrameworkElement>
    {
        private FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // Passing true for handledEventsToo makes the handler run even when a child has
            // already marked ContextMenuOpening as handled.
            _attachedElement.AddHandler(FrameworkElement.ContextMenuOpeningEvent,
                new ContextMenuEventHandler(OnContextMenuOpened), true);
        }

        private void OnContextMenuOpened(object sender, ContextMenuEventArgs e)
        {
            _attachedElement?.Focus();
        }
    }
}
