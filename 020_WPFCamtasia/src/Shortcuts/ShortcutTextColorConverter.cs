/*
 * Colours shortcut text by input status: full TextBrush when assigned, otherwise a faded copy of
 * the same colour.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace WPFCamtasia.Shortcuts
{
    [ValueConversion(typeof(ShortcutInputStatus), typeof(SolidColorBrush))]
    public class ShortcutTextColorConverter : IValueConverter
    {
        public SolidColorBrush TextBrush { get; set; }

        /// <summary>
        /// Expected range is 0 to 1, since it is scaled by 255 into a byte alpha.
        /// </summary>
        public double HintOpacity { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new brush is made on each non-Assigned conversion. For example, HintOpacity 0.5
            // gives 127.5, which the byte cast truncates to alpha 127.
            return (ShortcutInputStatus)value == ShortcutInputStatus.Assigned
                ? TextBrush
                : new SolidColorBrush(Color.FromArgb((byte)(HintOpacity * 255), TextBrush.Color.R, TextBrush.Color.G, TextBrush.Color.B));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
