/*
 * Multi-binding converter that gathers the bound values into one List<KeyBinding>; converting back
 * is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace WPFCamtasia.Converters
{
    public class KeyBindingsToCollectionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null values array yields null here and an empty list below, so callers never get
            // null; any non-null value that is not a KeyBinding makes Cast throw.
            List<KeyBinding> list = values?.Cast<KeyBinding>().ToList();
            return list ?? new List<KeyBinding>();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
