/*
 * Reports the validation state of the key text box to whatever hosts this control. The binding
 * error handler and the text changed handler both read WPF's attached Validation errors on the
 * sender. Each then raises the ValidationErrors routed event with a KeyEntryValidationArgs holding
 * the result. Only the text change path also passes the current text.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Identity.Product.UI.Controls
{
    public class KeyEntryValidationArgs : RoutedEventArgs
    {
        public KeyEntryValidationArgs(RoutedEvent @event) : base(@event)
        {
            // no op
        }

        public string CurrentText { get; set; }
        public bool ValidationErrors { get; set; }
    }
    /// <summary>
    /// Interaction logic for KeyEntryControl.xaml
    /// </summary>
    public partial class KeyEntryControl : UserControl
    {
        /// <summary>
        /// Direct routing means only handlers attached to this control instance receive the event;
        /// it does not bubble to parent elements.
        /// </summary>
        public static readonly RoutedEvent ValidationErrorsEvent =
            EventManager.RegisterRoutedEvent(nameof(ValidationErrors), RoutingStrategy.Direct, 
                typeof(RoutedEventHandler), typeof(KeyEntryControl));

        public event RoutedEventHandler ValidationErrors
        {
            add => AddHandler(ValidationErrorsEvent, value);
            remove => RemoveHandler(ValidationErrorsEvent, value);
        }
        
        /// <summary>
        /// currentText defaults to an empty string, so listeners notified from the binding error
        /// path get no text, only the flag.
        /// </summary>
        private void RaiseValidationErrorsEvent(bool bValidationErrors, string currentText = "")
        {
            // Raise a routed event
            var args = new KeyEntryValidationArgs(ValidationErrorsEvent)
            {
                CurrentText = currentText,
                ValidationErrors = bValidationErrors
            };
            RaiseEvent(args);
        }

        /// <summary>
        /// cool Binding.Error event handler when textbox sees the ErrorEvent from the Binding
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyTextBox_Error(object sender, ValidationErrorEventArgs e)
        {
            DependencyObject senderAsDependencyObject = sender as DependencyObject;
            // Any() turns the error collection into a flag: one or more errors gives true, none
            // gives false.
            RaiseValidationErrorsEvent(Validation.GetErrors(senderAsDependencyObject).Any());
        }

        private void KeyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox senderAsTextBox = (TextBox) sender;

            // WPF is simple: while typing, are there any Validation errors attached?
            DependencyObject senderAsDependencyObject = (DependencyObject) sender;
            // This runs on every text change, so listeners get the flag and text even when neither
            // differs from the previous event.
            RaiseValidationErrorsEvent(Validation.GetErrors(senderAsDependencyObject).Any(),senderAsTextBox.Text);
        }

        public KeyEntryControl()
        {
            InitializeComponent();            
        }
    }
}
