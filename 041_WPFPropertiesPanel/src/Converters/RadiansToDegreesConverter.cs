/*
 * Converts angles between radians in the source and degrees in the target. Convert computes val /
 * π × 180 and ConvertBack computes val × π / 180, so π/2 shows as 90 and an entered 180 is stored
 * as π.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFPropertiesPanel.Converters
{
    public class RadiansToDegreesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val;
            // Inputs that can't be read as a number return UnsetValue, while a null input reads as
            // 0 radians.
            try
            {
                val = System.Convert.ToDouble(value);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                return DependencyProperty.UnsetValue;
            }
            return val / Math.PI * 180;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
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
            return val * Math.PI / 180;
        }
    }
}
