/*
 * Markup extension that yields a fixed bool in XAML by parsing its argument's text with
 * bool.TryParse. "True" or "false" work in any letter case, while null or unparsable text gives
 * false.
 */
using System.Windows.Markup;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Converts a object into a boolean for use in Xaml.
    /// </summary>
    [MarkupExtensionReturnType(typeof(bool))]
    public class BooleanExtension : MarkupExtension
    {
        private readonly bool _boolValue;
        public BooleanExtension(object value)
        {
            if (value == null)
            {
                _boolValue = false;
                return;
            }
            if (!bool.TryParse(value.ToString(), out _boolValue))
            {
                _boolValue = false;
            }
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return _boolValue;
        }
    }

}
