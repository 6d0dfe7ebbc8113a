/*
 * WPF validation rule that accepts a value only when its string form parses as a 32-bit integer;
 * otherwise it returns the configured error text.
 */
using System;
using System.Windows.Controls;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.ValidationRules
{
    public class IsIntValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            int temp;
            // Parsing uses the current thread culture rather than cultureInfo; a value outside the
            // Int32 range, such as "3000000000", fails.
            var isValid = Int32.TryParse(Convert.ToString(value) ?? string.Empty, out temp);
            if (isValid)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, ErrorMessage.ErrorMessage);
        }

        public ErrorMessageContainer ErrorMessage { get; set; }
    }
}
