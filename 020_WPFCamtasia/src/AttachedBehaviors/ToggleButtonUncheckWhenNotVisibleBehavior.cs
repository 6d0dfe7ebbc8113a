/*
 * Unchecks the associated toggle button each time IsVisible turns false, as when it or an ancestor
 * is hidden or collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
    public class ToggleButtonUncheckWhenNotVisibleBehavior : Behavior<ToggleButton>
    {
        protected override void OnAttached()
              => AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged also fires when the button becomes visible, so only the change to
            // hidden resets IsChecked.
            if (!AssociatedObject.IsVisible)
            {
                AssociatedObject.IsChecked = false;
            }
        }

        protected override void OnDetaching()
                => AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
    }
}
