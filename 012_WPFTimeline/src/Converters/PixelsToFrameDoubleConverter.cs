/*
 * Combines two bound doubles by dividing the first by the second. If a value is not a boxed
 * double, its cast fails and the zeros left behind make the result NaN or infinity.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.Converters;

public class PixelsToFrameDoubleConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        double pixels = 0.0d;
        double framesPerPixel = 0.0d;
        try
        {
            pixels = (double)values[0];
            framesPerPixel = (double)values[1];
        }
        catch (InvalidCastException)
        {

        }

        return pixels / framesPerPixel;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        // don't need to support this direction
        throw new NotImplementedException();
    }
}
