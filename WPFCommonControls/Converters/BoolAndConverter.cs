using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    /// <summary>
    /// True when every bound value is the boolean true; any other value makes the result false.
    /// </summary>
    public class BoolAndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.All(value => value is bool flag && flag);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
