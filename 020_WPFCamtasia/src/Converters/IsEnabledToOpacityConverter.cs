/*
 * Maps a boolean to opacity: true gives 1.0 and false gives 0.5; a non-boolean value makes the
 * cast throw, and converting back is not implemented.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace WPFCamtasia.Converters
{
    public class IsEnabledToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? 1.0 : 0.5;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
