/*
 * Runs the inherited math conversion, then clamps a double result into the optional MinValue and
 * MaxValue range; null, unset or non-double results pass through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;
using WPFCommonControls.Converters;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Multi-value converter that optionally limits output based on a minimum and maximum value.
    /// </summary>
    public class MathMultiConverterWithBounds : MathMultiConverter, IMultiValueConverter
    {
        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }

        /// <summary>
        /// Hides the base method, and the class re-lists IMultiValueConverter, so bindings calling
        /// through the interface reach this clamping version.
        /// </summary>
        public new object Convert(object[] values, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            var result = base.Convert(values, targetType, parameter, culture);

            if (result == null || result == DependencyProperty.UnsetValue || !(result is double))
            {
                return result;
            }

            double dResult = (double)result;

            // Min is applied before Max, so if Min exceeds Max, Max wins: Min 10, Max 5 and value
            // 7 give 10, then 5.
            if (MinValue.HasValue)
            {
                dResult = Math.Max(MinValue.Value, dResult);
            }

            if (MaxValue.HasValue)
            {
                dResult = Math.Min(MaxValue.Value, dResult);
            }

            return dResult;
        }
    }
}
