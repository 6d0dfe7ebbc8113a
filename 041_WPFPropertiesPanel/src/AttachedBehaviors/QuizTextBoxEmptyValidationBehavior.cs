using System;
using System.Linq;
using System.Windows.Controls;
using WPFCommonControls.AttachedBehaviors;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <summary>
    /// Attaches a rule that rejects a quiz name that is null, empty or only whitespace.
    /// </summary>
    public class QuizTextBoxEmptyValidationBehavior : BaseValidationRuleTextBoxBehavior
    {
        /// <summary>
        /// Returns the validation rule that represents the text box behavior
        /// </summary>
        /// <returns>The validation rule</returns>
        protected override ValidationRule CreateValidationRule()
        {
            // Returns a new rule instance on each call; the rule holds no state.
            return new QuizTextBoxEmptyValidationRule();
        }

        /// <summary>
        /// Implements the text box empty validation rule
        /// </summary>
        private class QuizTextBoxEmptyValidationRule : ValidationRule
        {
            /// <summary>
            /// Called to validate the text box
            /// </summary>
            /// <param name="value">The value from the binding target to check.</param>
            /// <param name="cultureInfo">The culture to use in this rule.</param>
            /// <returns>The validation result</returns>
            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // Null gets the same message as blank text, so both cases read alike to the user.
                if (value == null)
                {
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }

                // The value is cast straight to string, so a non-string value throws here instead
                // of failing validation. Trimming makes "   " count as empty, while " a " passes.
                if (string.IsNullOrEmpty(((string)value).Trim()))
                {
                    return new ValidationResult(false, Resources.IDS_Quiz_NameEmptyValidationRuleText);
                }

                // A valid result carries no error content.
                return new ValidationResult(true, null);
            }
        }
    }
}
