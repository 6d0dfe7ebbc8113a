/*
 * Attaches a validation rule to a text box that rejects a null value or text that is empty once
 * whitespace is trimmed, giving the same resource message in both cases; any other text passes
 * with no error content.
 */
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.Quiz
{

    /// <summary>
    /// class that validates that the bound property isn't an empty string
    /// </summary>
    public class QuizTextBoxEmptyValidationBehavior : BaseValidationRuleTextBoxBehavior
    {
        /// <summary>
        /// method for the validation rule class
        /// </summary>
        protected override ValidationRule CreateValidationRule()
        {
            return new QuizTextBoxEmptyValidationRule();
        }

        private class QuizTextBoxEmptyValidationRule : ValidationRule
        {
            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                if (value == null)
                {
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }
                else if (string.IsNullOrEmpty(((string)value).Trim()))
                {
                    // Whitespace-only text, such as three spaces, trims to an empty string and is
                    // rejected here just as a null value is.
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }
                return new ValidationResult(true, null);

            }
        }
    }
}
