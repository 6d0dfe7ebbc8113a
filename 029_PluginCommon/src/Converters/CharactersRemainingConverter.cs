/*
 * One-way WPF converter that turns bound text into the number of characters still allowed, with
 * the maximum passed as the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PluginCommon.Converters
{
    public sealed class CharactersRemainingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var converted = value.ToString();
            converted = converted.Replace("\r", ""); // Account for the added new-line char from multi-lined textboxes
            // The parameter must be a boxed int. For example, a limit of 100 with text "ab\r\ncd"
            // (6 characters, 5 once \r is removed) gives 95, and over-long text gives a negative
            // result.
            return (int) parameter - converted.Length;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
