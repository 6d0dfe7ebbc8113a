/*
 * Maps a track height in [Minimum, Maximum] to a slider position in [0, 1] through a power curve,
 * and back again. With the default exponent, heights near Minimum take up more of the slider's
 * travel.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.Converters;

public class TrackHeightSliderValueConverter : IValueConverter
{
    public double Minimum { get; set; }

    public double Maximum { get; set; }

    public double Exponent { get; set; } = 2.0;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var trackHeight = System.Convert.ToDouble(value, culture);
        var tValue = Normalize(trackHeight);
        // Example with Minimum 20, Maximum 100 and Exponent 2: height 60 normalizes to 0.5 and
        // becomes about 0.707; ConvertBack squares 0.707 back to 0.5, giving 60.
        var translation = Math.Pow(tValue, 1.0 / Exponent);
        return translation;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var t = System.Convert.ToDouble(value, culture);
        t = Clamp(t, 0.0, 1.0);
        t = Math.Pow(t, Exponent);

        return Minimum + (Maximum - Minimum) * t;
    }

    private double Normalize(double trackHeight)
    {
        return Clamp((trackHeight - Minimum) / (Maximum - Minimum), 0.0, 1.0);
    }

    private static double Clamp(double value, double minimum, double maximum)
    {
        return Math.Max(minimum, Math.Min(value, maximum));
    }
}
