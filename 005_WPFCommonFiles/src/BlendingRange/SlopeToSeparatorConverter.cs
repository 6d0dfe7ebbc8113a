/*
 * Picks a slash glyph that shows the direction between two bound doubles. If the first is larger
 * the result is "/", if the second is larger it is "\", and if they are equal it is "|".
 */
using NeverTranslateNS;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonFiles.BlendingRange
{
    public class SlopeToSeparatorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than exactly two doubles returns UnsetValue, so the binding uses its
            // fallback.
            if (values != null && values.Length == 2
                && values[0] is double first && values[1] is double second)
            {
                // For example, 30 and 10 give 20, which is positive, so the result is "/".
                double slope = first - second;

                if (slope > 0)
                {
                    return NeverTranslateClass.NeverTranslate("/");
                }
                else if (slope < 0)
                {
                    return NeverTranslateClass.NeverTranslate(@"\");
                }
                else
                {
                    return NeverTranslateClass.NeverTranslate("|");
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
