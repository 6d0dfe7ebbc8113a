/*
 * Unchecks the associated ToggleButton whenever it stops being visible. Becoming visible again
 * leaves IsChecked as it is.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class ToggleButtonUncheckWhenNotVisibleBehavior : Behavior<ToggleButton>
    {
        protected override void OnAttached()
        {
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisible is also false when an ancestor is hidden or the button leaves the visual
            // tree, so any of these unchecks it.
            if (!AssociatedObject.IsVisible)
            {
                // Setting false raises Unchecked only if the button was checked or indeterminate.
                AssociatedObject.IsChecked = false;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }
    }
}
