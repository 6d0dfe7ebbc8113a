/*
 * Turns a bound double into a Rect anchored at the origin. The value becomes the height and the
 * width comes from the settable FixedWidth property; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFTimeline.Converters;

public class CenterViewportConverter : IValueConverter
{
    public double FixedWidth { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var y = (double)value;

        return new Rect(0, 0, FixedWidth, y);
    }

    public object ConvertBack(object value,
                              Type targetType,
                              object parameter,
                              CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
