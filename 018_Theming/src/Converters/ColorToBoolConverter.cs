/*
 * Converts between a color and a checked state, using the converter parameter as the color that a
 * control stands for.
 */
using System;
using System.Windows.Data;

namespace Theming.Converters
{
    public class ColorToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects a non-null value. The result is true when the bound color equals the
            // parameter, so only the matching option appears checked.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a check writes the parameter back. Unchecking returns Binding.DoNothing, so the
            // source color is left unchanged.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
