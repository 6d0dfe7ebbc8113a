/*
 * Checks that a bound value has no character the platform forbids in file names, and fails with
 * ErrorMessage's text otherwise. A null or non-string value is treated as empty text and therefore
 * passes.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.IO;

#nullable enable

namespace WPFCommonFiles.ValidationRules
{
    public class ContainsValidFilenameCharsValidationRule : ValidationRule
    {
        public ErrorMessageContainer ErrorMessage { get; set; } = new ErrorMessageContainer();

        public override ValidationResult Validate(Object? value, CultureInfo cultureInfo)
        {
            String text = (value as String) ?? String.Empty;
            Char[] invalidFilenameChars = Path.GetInvalidFileNameChars();

            // IndexOfAny returns -1 when no forbidden character occurs, so any negative index
            // means the text is valid.
            Int32 index = text.IndexOfAny(invalidFilenameChars);

            return index < 0 ? new ValidationResult(true, null)
                             : new ValidationResult(false, ErrorMessage.ErrorMessage);
        }
    }
}
