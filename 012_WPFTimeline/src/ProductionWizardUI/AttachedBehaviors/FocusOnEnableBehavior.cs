/*
 * Gives an element keyboard focus whenever it becomes enabled, by watching IsEnabledChanged and
 * calling Focus only when the new value is true; disabling it leaves focus alone.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    internal class FocusOnEnableBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.IsEnabledChanged += OnEnableChanged;
        }

        private void OnEnableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                AssociatedObject.Focus();
            }
        }
    }
}
