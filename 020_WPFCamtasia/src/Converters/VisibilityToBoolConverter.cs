/*
 * Converts Visible to true, and Hidden or Collapsed to false. Back-conversion gives Visible or
 * Collapsed, so Hidden does not round-trip.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace WPFCamtasia.Converters
{
    public class VisibilityToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // A null value throws NullReferenceException.
            return value.Equals(Visibility.Visible) ? true : false;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean(null) is false, so null converts back to Collapsed.
            return System.Convert.ToBoolean(value) ? Visibility.Visible : Visibility.Collapsed;
        }

    }
}
