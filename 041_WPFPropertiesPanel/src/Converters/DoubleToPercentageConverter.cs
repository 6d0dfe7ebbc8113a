/*
 * Binding converter that scales a fraction to a percentage for display and back. Convert
 * multiplies by 100 and ConvertBack divides by 100, so 0.25 shows as 25 and an entered 25 is
 * stored as 0.25.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFPropertiesPanel.Converters
{
    public class DoubleToPercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val;
            try
            {
                val = System.Convert.ToDouble(value);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                return DependencyProperty.UnsetValue;
            }
            return val * 100;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val;
            try
            {
                val = System.Convert.ToDouble(value);
            }
            catch (Exception e) when(e is FormatException || e is InvalidCastException)
            {
                return DependencyProperty.UnsetValue;
            }
            return val / 100;
        }
    }
}
