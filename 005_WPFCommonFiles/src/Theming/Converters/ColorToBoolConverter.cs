/*
 * Converts a value to true when it equals the converter parameter, and converts true back to that
 * parameter. Any other back value leaves the source unchanged through Binding.DoNothing.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Theming.Converters
{
    public class ColorToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
