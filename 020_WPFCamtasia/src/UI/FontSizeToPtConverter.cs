/*
 * Parses a font size string with WPF's FontSizeConverter and returns it as a double in
 * device-independent pixels.
 */
using System;
using System.Windows;

namespace WPFCamtasia.UI
{
    public class FontSizeToPtConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is converted through its string form, so "12pt" becomes 16 (12 × 96 / 72),
            // while a plain "12" stays 12.
            return (double)new FontSizeConverter().ConvertFrom(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
