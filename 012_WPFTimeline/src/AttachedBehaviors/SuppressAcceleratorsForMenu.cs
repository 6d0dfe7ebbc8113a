/*
 * Suppresses the timeline view model's accelerator table while a submenu under the attached
 * element is open, and resumes it when one closes. OnAttached registers both routed-event handlers
 * with handledEventsToo set, so they run even when a menu item has already handled the event.
 * Suppress and resume use the same key, the element's ToString text, so each resume pairs with its
 * suppress.
 */
using WPFTimeline.ViewModel.TimelineViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// Automatically disables timeline accelerators for a menu when it is opened 
    /// and re-enables them when it is closed.
    /// </summary>
    public class SuppressAcceleratorsForMenu : Behavior<FrameworkElement>
    {
        FrameworkElement _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.AddHandler(MenuItem.SubmenuOpenedEvent, 
                                        new RoutedEventHandler(OnMenuOpened), 
                                        true);

            _attachedElement.AddHandler(MenuItem.SubmenuClosedEvent, 
                                        new RoutedEventHandler(OnMenuClosed), 
                                        true);
        }

        /// <summary>
        /// Read fresh on each event; a null DataContext makes both handlers do nothing.
        /// </summary>
        private TimelineViewModel TimelineVM
        {
            get
            {
                return (TimelineViewModel)_attachedElement.DataContext;
            }
        }

        private void OnMenuOpened(object sender, RoutedEventArgs e)
        {
            if (TimelineVM != null)
            {
                TimelineVM.SuppressAcceleratorTable(_attachedElement.ToString());
            }
        }

        private void OnMenuClosed(object sender, RoutedEventArgs e)
        {
            if (TimelineVM != null)
            {
                TimelineVM.ResumeAcceleratorTable(_attachedElement.ToString());
            }
        }
    }
}
