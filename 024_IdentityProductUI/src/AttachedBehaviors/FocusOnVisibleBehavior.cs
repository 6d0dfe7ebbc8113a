using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary>
    /// Provides a generic 'hook' for a FocusableAction
    /// </summary>
    class FocusOnVisibleBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            // Focus is taken each time the element becomes visible, not only on the first showing.
            // Hiding it does nothing.
            AssociatedObject.IsVisibleChanged += (sender, e) =>
            {
                if ((bool)e.NewValue) { AssociatedObject.Focus(); }
            };
        }
    }
}
