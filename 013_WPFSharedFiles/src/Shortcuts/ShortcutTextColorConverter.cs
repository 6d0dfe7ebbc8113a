/*
 * Colors the shortcut text. An Assigned status uses TextBrush as it is, and any other status gets
 * a new brush with the RGB of TextBrush and HintOpacity as its alpha.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace WPFSharedFiles.Shortcuts
{
    [ValueConversion(typeof(ShortcutInputStatus), typeof(SolidColorBrush))]
    public class ShortcutTextColorConverter : IValueConverter
    {
        public SolidColorBrush TextBrush { get; set; }

        public double HintOpacity { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((ShortcutInputStatus)value == ShortcutInputStatus.Assigned)
            {
                return TextBrush;
            }

            // A HintOpacity of 0.5 gives the byte 127, because the cast truncates 127.5. A product
            // past 255, as from a HintOpacity above 1, throws an OverflowException.
            return new SolidColorBrush(Color.FromArgb(
                checked((byte)(HintOpacity * 255)),
                TextBrush.Color.R,
                TextBrush.Color.G,
                TextBrush.Color.B));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
