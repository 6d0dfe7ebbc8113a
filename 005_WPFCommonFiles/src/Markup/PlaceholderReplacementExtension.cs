/*
 * Markup extension that fills one numbered placeholder in a string when XAML is loaded. The only
 * constructor requires both strings, and PlaceholderIndex defaults to 0.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using NeverTranslateNS;

namespace WPFCommonFiles.Markup
{
    [MarkupExtensionReturnType(typeof(string))]
    public class PlaceholderReplacementExtension : MarkupExtension
    {
        [ConstructorArgument("InputString")]
        public string InputString { get; set; }

        [ConstructorArgument("PlaceholderValue")]
        public string PlaceholderValue { get; set; }

        [ConstructorArgument("PlaceholderIndex")]
        public int PlaceholderIndex { get; set; }

        public PlaceholderReplacementExtension(string inputString, string placeholderValue)
        {
            InputString = inputString ?? throw new ArgumentNullException(nameof(inputString));
            PlaceholderValue = placeholderValue ?? throw new ArgumentNullException(nameof(placeholderValue));
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Replaces every occurrence of the token {N}, where N is PlaceholderIndex. For
            // example, Save {0} to {0} with value file and index 0 gives Save file to file. Other
            // placeholders are left as they are.
            return InputString.Replace(NeverTranslateClass.NeverTranslate($"{{{PlaceholderIndex}}}"), PlaceholderValue);
        }
    }
}
