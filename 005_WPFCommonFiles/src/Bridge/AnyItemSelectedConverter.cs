/*
 * Converts a bound collection to true when at least one element is an IBridgeItemViewModel with
 * IsSelected set. It works one way only: ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace WPFCommonFiles.Bridge
{
    public class AnyItemSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, non-collections and sequences of value types fail this pattern and give false.
            // Elements of other types are skipped by OfType.
            if (value is IEnumerable<object> objectsEnumerable)
            {
                return objectsEnumerable.OfType<IBridgeItemViewModel>().Any(item => item.IsSelected);
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
