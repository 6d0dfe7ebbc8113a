/*
 * Converter that returns the runtime Type of the bound value, or null for null; converting back
 * always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFCamtasia.MediaBin
{
    public class ObjectToTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.GetType();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
