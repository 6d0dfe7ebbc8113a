using System;
using System.Runtime.CompilerServices;

using System.Globalization;
using System.Windows.Data;
using WPFCommonFiles.Converters;

namespace WPFTimeline.Converters
{
    public class ClipSpeedValueToDurationStringConverter : IMultiValueConverter
    {
        /// <summary>
        /// Accepts only a boxed double, int or long; any other type, including null, throws.
        /// </summary>
        public static double toDouble(object x)
        {
            if (x is double)
            {
                return (double)x;
            }
            else if (x is int)
            {
                return (int)x;
            }
            else if (x is long)
            {
                return (long)x;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly two values: the original clip duration first, then the playback
            // speed.
            if (values.GetLength(0) != 2)
            {
                throw new NotImplementedException();
            }

            double originalClipDuration = toDouble(values[0]);
            // A zero speed gives a multiplier of 0 instead of dividing by zero. The multiplier
            // is 100 divided by the speed, so a speed of 50 gives 2.
            double playbackSpeed = toDouble(values[1]);
            double DurationMultiplier = playbackSpeed != 0 ? 100 / playbackSpeed : 0;

            // The duration in frames this clip will playback with the new speed factor
            long clipDurationWithSpeedFactor = (long)(DurationMultiplier * originalClipDuration);

            var output = String.Empty;
            if (playbackSpeed >= 0)
            {
                // We need speed to be >= 0 to support case where we are called via missed xaml binding callbacks
                output = new FramesToDurationStringConverter().Convert(clipDurationWithSpeedFactor, null, NeverTranslateNS.NeverTranslateClass.NeverTranslate(@"HH:mm:ss"), null)?.ToString() ?? string.Empty;
            }
            return output;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
