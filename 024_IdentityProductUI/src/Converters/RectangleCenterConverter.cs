/*
 * Multi-binding converter that halves a width and a height to give the center point of a rectangle
 * of that size. It works one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using NeverTranslateNS;

namespace Identity.Product.UI.Converters
{
    /// <summary>
    /// Converts a width and a height into the center point of that rectangle
    /// </summary>
    internal class RectangleCenterConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any input other than exactly two values is rejected with an ArgumentException.
            if (values == null || values.Length != 2)
            {
                throw new ArgumentException("Expected 2 double values (width then height)".NeverTranslate());
            }
            // The direct casts need both values to be boxed doubles, width first. For example, 200
            // and 100 give the point (100, 50).
            var width = (double)values[0];
            var height = (double)values[1];
            return new Point(width / 2, height / 2);
        }

        public object [] ConvertBack(object value, Type [] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
