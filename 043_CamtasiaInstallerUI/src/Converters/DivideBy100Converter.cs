/*
 * Scales a double binding down by a hundred and back: a source value of 75.0 becomes 0.75 in the
 * target, and 0.75 converts back to 75.0. A value that is not a boxed double fails the cast.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CamtasiaInstallerUI.Converters;

public class DivideBy100Converter : IValueConverter
{
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        return (double)value / 100;
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
    {
        return (double)value * 100;
    }
}
