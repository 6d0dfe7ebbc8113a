/*
 * Once the attached radio button has loaded, marks it as checked. The Loaded handler unsubscribes
 * itself and queues the check on the dispatcher, so the check is set once per attach and only
 * after the handler has returned.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Theming.Behaviors
{
    public class StartCheckedRadioButtonBehavior : Behavior<RadioButton>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means that later Loaded events, such as after the button is
            // reparented, do not re-check a button the user has since unchecked.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            var action = new System.Action(() =>
            {
                AssociatedObject.IsChecked = true;
            });
            // BeginInvoke queues the assignment rather than running it inside the Loaded handler,
            // so it runs after the current dispatch finishes.
            Dispatcher.BeginInvoke(action);
        }
    }
}
