/*
 * Accepts a frame rate when its text parses as an integer within DependProps' inclusive range, or
 * when it equals the Resources.IDS_Nuevo_Automatic string. Any other value fails with
 * ErrorMessage's text. Both containers start null, so they must be assigned before Validate runs.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using WPFElementsRes.Properties;

#nullable enable

namespace WPFCommonFiles.ValidationRules
{
    public class FrameRateValidationRule : ValidationRule
    {
        #region Properties

        public ErrorMessageContainer ErrorMessage { get; set; } = null!;

        public FrameRateDependsContainer DependProps { get; set; } = null!;

        #endregion Properties

        #region Member Functions

        public override ValidationResult Validate(Object? value, CultureInfo cultureInfo)
        {
            String StrValue = (value??String.Empty).ToString()!;

            // With FrameRateMin 1 and FrameRateMax 60, "30" passes here, while "61" and "abc" fall
            // through to the resource-string check.
            if (Int32.TryParse(StrValue, out Int32 IntValue) && IntValue >= DependProps.FrameRateMin && IntValue <= DependProps.FrameRateMax)
            {
                return new ValidationResult(true, null);
            }
            else if (StrValue == Resources.IDS_Nuevo_Automatic)
            {
                return new ValidationResult(true, null);
            }
            else
            {
                return new ValidationResult(false, ErrorMessage.ErrorMessage);
            }
        }

        #endregion Member Functions
    }
}
