/*
 * Maps a layout Orientation to a rotation angle in degrees: Horizontal gives 90, while Vertical or
 * any value that is not an Orientation gives 0; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPFTimeline.Converters;

public class OrientationToAngleConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Orientation orientation && orientation == Orientation.Horizontal)
        {
            return 90.0d;
        }

        return 0.0d;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
