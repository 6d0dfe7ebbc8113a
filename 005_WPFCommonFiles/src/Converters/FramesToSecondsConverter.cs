using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.Converters
{
    /// <summary>
    /// Converts a value from frames to seconds using the the supplied or default frame rate
    /// </summary>
    public class FramesToSecondsConverter : IValueConverter
    {
        /// <summary>
        /// Public field; bindings that need another rate must set it on the converter instance,
        /// since Convert ignores the culture.
        /// </summary>
        public double frameRate = 30.0;

        /// <summary>
        /// If the value is not null, converts the frame time (long) to a time in seconds
        /// based on the frame rate, rounded to the number of decimal places passed via the parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // e.g. 45 frames at 30 fps gives 1.5 seconds.
                var seconds = TimeHelper.GetFramesFromObject(value) / frameRate;

                var decimalPlaces = 0;
                // A missing or non-numeric parameter leaves 0, and the value is then returned
                // unrounded.
                int.TryParse(parameter as string, out decimalPlaces);
                if (decimalPlaces > 0)
                {
                    // AwayFromZero makes 1.25 round to 1.3 at one place, not to banker's 1.2.
                    seconds = Math.Round(seconds, decimalPlaces, MidpointRounding.AwayFromZero);
                }

                return seconds;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                double val = 0;
                if (value is long)
                {
                    val = (long)(value as long?);
                }
                else if (value is double)
                {
                    val = (double)(value as double?);
                }
                else if (value is string)
                {
                    // An unparsable string leaves val at 0, which converts back to frame 0.
                    double.TryParse(value as string, out val);
                }

                 // e.g. 1.5 s at 30 fps gives 45 frames; 0.05 s gives 1.5, which rounds to 2.
                 return (long)Math.Round(val * frameRate, MidpointRounding.AwayFromZero);
            }

            return null;
        }
    }
}
