/*
 * Produces a copy of a bound Color with its alpha replaced by the converter parameter, which may
 * be a byte or a numeric string. Null or mistyped inputs throw, and the conversion works in one
 * direction only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Converts a color and an alpha (byte) to a color with a fixed alpha
    /// </summary>
    public class ColorWithFixedAlphaConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ( value == null )
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("value must not be null"));
            }
            if ( parameter == null )
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("parameter must not be null"));
            }

            var colorValue = value as Color?;
            var alpha = parameter as byte?;
            // String parameters from XAML are parsed here: "128" becomes 128, text outside 0–255
            // throws OverflowException, and non-numeric text throws FormatException.
            if (parameter is string parameterString && alpha == null)
            {
                alpha = System.Convert.ToByte(parameterString);
            }

            if (!colorValue.HasValue)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("value must be a color"));
            }
            if (!alpha.HasValue)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("parameter must be a byte"));
            }

            // Only the alpha changes. Red with parameter 128 yields A=128, R=255, G=0, B=0.
            return Color.FromArgb(alpha.Value,
                                   colorValue.Value.R,
                                   colorValue.Value.G,
                                   colorValue.Value.B);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, since converting back always
            // throws.
            throw new NotSupportedException();
        }
    }
}
