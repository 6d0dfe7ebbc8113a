/*
 * Keeps a CheckBox at a required state while an error flag is raised. HasErrors and
 * ValidCheckedState are bindable dependency properties, and both are false by default. OnAttached
 * hooks Loaded and the two focus-loss events. Each handler writes ValidCheckedState into
 * IsChecked, but only when HasErrors is true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    internal class EnforceValidCheckBoxStateBehavior : Behavior<CheckBox>
    {
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(bool),
            typeof(EnforceValidCheckBoxStateBehavior), new PropertyMetadata(false));

        public bool HasErrors
        {
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        public static readonly DependencyProperty ValidCheckedStateProperty =
            DependencyProperty.Register("ValidCheckedState", typeof(bool),
            typeof(EnforceValidCheckBoxStateBehavior), new PropertyMetadata(false));

        public bool ValidCheckedState
        {
            get { return (bool)GetValue(ValidCheckedStateProperty); }
            set { SetValue(ValidCheckedStateProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.LostFocus += OnLostFocus;
            // Both events go to one handler, so a single focus change can run it twice; the value
            // written is the same each time.
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an indeterminate box (null) also counts as different and
            // is reset.
            if (HasErrors && AssociatedObject.IsChecked != ValidCheckedState)
            {
                AssociatedObject.IsChecked = ValidCheckedState;
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (HasErrors)
            {
                AssociatedObject.IsChecked = ValidCheckedState;
            }
        }
    }
}
