using System;
using System.Globalization;
using System.Windows.Data;
using WPFCommonFiles.Helpers;

namespace WPFTimeline.Converters
{
    /// <summary>
    /// Converts a value from frames to a duration string using the supplied or default frame rate;
    /// the parameter, when given, is the DateTime format (see TimeHelper.DurationStringFromFrameObject).
    /// </summary>
    public class FramesToDurationStringConverter : IValueConverter
    {
        public double frameRate = 30.0;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TimeHelper.DurationStringFromFrameObject(value, parameter, culture, frameRate);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
