using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Adds the validation rule that a derived behavior creates to the binding of the text box's
    /// Text, and removes it again on detaching. When the text box has no Text binding yet on
    /// attaching, the rule is added once the text box has loaded.
    /// </summary>
    public abstract class BaseValidationRuleTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// The rule in use; null until it has been added to the binding.
        /// </summary>
        protected ValidationRule _validationRule;

        /// <summary>
        /// Creates the rule to validate the text with; called once per attachment.
        /// </summary>
        protected abstract ValidationRule CreateValidationRule();

        protected override void OnAttached()
        {
            base.OnAttached();
            if (!TryAddValidationRule())
            {
                AssociatedObject.Loaded += OnLoaded;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            if (_validationRule != null)
            {
                BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty)?.ValidationRules.Remove(_validationRule);
                _validationRule = null;
            }

            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (TryAddValidationRule())
            {
                AssociatedObject.Loaded -= OnLoaded;
            }
        }

        private bool TryAddValidationRule()
        {
            Binding binding = BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty);
            if (binding == null)
            {
                return false;
            }

            _validationRule = CreateValidationRule();
            binding.ValidationRules.Add(_validationRule);
            return true;
        }
    }
}
