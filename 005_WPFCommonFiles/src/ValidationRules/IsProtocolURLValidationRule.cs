/*
 * WPF validation rule that accepts a value only when EffectHelper.HasHotspotProtocol approves its
 * string form; otherwise it returns the container's error text.
 */
using System;
using System.Windows.Controls;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.ValidationRules
{
    public class IsProtocolURLValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // A null value is turned into an empty string before the check.
            var isValid = EffectHelper.HasHotspotProtocol(Convert.ToString(value) ?? string.Empty);

            if (isValid)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, ErrorMessage.ErrorMessage);
        }

        public ErrorMessageContainer ErrorMessage { get; set; }
    }
}
