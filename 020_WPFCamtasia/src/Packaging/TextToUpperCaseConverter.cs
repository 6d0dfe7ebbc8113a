/*
 * Binding converter that upper-cases strings and turns anything else, null included, into an empty
 * string; converting back throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace WPFCamtasia.Packaging
{
    public class TextToUpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string valueAsString)
            {
                // ToUpper uses the current culture, not the culture argument.
                return valueAsString.ToUpper();
            }
            
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
