/*
 * Converts a frame rate between its int value and display text, where 0 is shown as the
 * IDS_Nuevo_Automatic resource text.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.Converters
{
    public class FrameRateToTextConverter : IValueConverter
    {
        /// <summary>
        /// An int becomes text, with 0 becoming the resource text and 30 becoming "30"; any other
        /// type passes through unchanged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                if((int)value == 0)
                {
                    return WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic;
                }
                return value.ToString();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes empty text, and text that does not parse as an int, such as "abc",
            // yields 0, the same as the automatic text.
            string val = (value ?? string.Empty).ToString();
            int frameRate;
            int.TryParse(val, out frameRate);
            // TryParse has already set frameRate to 0 for this text. The explicit assignment keeps the
            // rule clear.
            if (val == WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic)
            {
                frameRate = 0;
            }
            return frameRate;
        }
    }
}
