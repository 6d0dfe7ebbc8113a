/*
 * WPF validation rule that checks text against a numeric regular expression picked by
 * NumericRegexType. The value is trimmed first, and blank input always passes. Any other text must
 * match the chosen pattern, and a failure reports one fixed resource message whatever the type.
 */
using System;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.ValidationRules
{
    public class NumericRegexValidationRule : ValidationRule
    {
        public NumericRegexType NumericRegexType { get; set; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // The value must be a non-null string: the cast throws for other types, and Trim needs
            // an instance.
            var bindingValue = (string)value;
            bindingValue = bindingValue.Trim();
            // Comparing after Trim means input made only of spaces is accepted as well.
            if (bindingValue == NeverTranslateClass.NeverTranslate(""))
            {
                return new ValidationResult(true, null);
            }
            // The pattern is built again on every call, so a change to NumericRegexType takes
            // effect on the next validation.
            var match = System.Text.RegularExpressions.Regex.Match(bindingValue, ToRegexString());

            if (match.Success)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, Resources.IDS_NumericRegexValidationRuleErrorText);
        }

        private string ToRegexString()
        {
            string toReturn;

            switch (NumericRegexType)
            {
                case NumericRegexType.IntRegex:
                    // -123 matches
                    // abc doesn't match
                    toReturn = NeverTranslateClass.NeverTranslate(@"^[-]?\d+$");
                    break;
                case NumericRegexType.UnsignedIntRegex:
                    // 123 matches
                    // -123 doesn't match
                    // abc doesn't match
                    toReturn = NeverTranslateClass.NeverTranslate(@"^\d+$");
                    break;
                case NumericRegexType.FloatRegex:
                    // 123.321 matches
                    // -123.312 matches
                    // abc doesn't match
                    toReturn = NeverTranslateClass.NeverTranslate(@"^[-]?\d*[.,]?\d*$");
                    break;
                case NumericRegexType.UnsignedFloatRegex:
                    // 123.321 matches
                    // 123 matches
                    // -123.312 doesn't match
                    // -123 doesn't match
                    // abc doesn't match
                    toReturn = NeverTranslateClass.NeverTranslate(@"^(?:\d{1,3}[ ,.])?(?:\d{1,3})?[.,]?\d*$");
                    break;
                default:
                    // An empty pattern matches any string, so an unlisted type lets every value
                    // pass.
                    toReturn = string.Empty;
                    break;
            }

            return toReturn;
        }
    }
}
