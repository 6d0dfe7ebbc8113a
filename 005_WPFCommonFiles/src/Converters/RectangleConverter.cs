namespace WPFCommonFiles.Converters;

using NeverTranslateNS;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

/// <summary>Takes two doubles -- width and height -- and builds a Rect at the origin.</summary>
public class RectangleConverter : IMultiValueConverter
{
    /// <summary>
    /// Both values must unbox as double. Any other type, or a null, yields DependencyProperty.UnsetValue.
    /// </summary>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null || values.Length != 2)
        {
            throw new ArgumentException("Expected 2 double values (width then height)".NeverTranslate());
        }

        if (values[0] is not double width || values[1] is not double height)
        {
            return DependencyProperty.UnsetValue;
        }

        // Rect rejects negative sizes, so a negative width or height throws here.
        return new Rect(0, 0, width, height);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
