/*
 * Converts a byte alpha (0–255) into a rounded 0–100 percentage for sliders and text boxes, and
 * converts a percentage, given as a double or a numeric string, back to a byte. Both directions
 * throw on null or on a value of the wrong type.
 */
using System;
using System.Windows.Data;
using NeverTranslateNS;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Used to convert from Byte to Double for use by sliders and text boxes
    /// </summary>
    public class AlphaToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Value must not be null"));
            }
            if (value is not byte byteValue)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Value must be a Byte"));
            }

            // Scales 0–255 onto 0–100. For example, 128 / 255 * 100 = 50.196, which Math.Round
            // turns into 50, returned as a double.
            var doubleValue = byteValue / (double)byte.MaxValue * 100.0;
            return Math.Round(doubleValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("value must not be null"));
            }

            double? doubleValue = value as double?;
            if (value is string stringValue && doubleValue == null)
            {
                doubleValue = System.Convert.ToDouble(stringValue);
            }

            if (!doubleValue.HasValue)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("value must be a Double"));
            }

            // Reverses the scaling: 50 gives 127.5, which Convert.ToByte rounds to the even 128.
            // Percentages that leave 0–255 after scaling, such as 150, throw OverflowException.
            var byteValue = doubleValue.Value / 100.0 * byte.MaxValue;
            return System.Convert.ToByte(byteValue);
        }
    }
}
