/*
 * Picks TrueValueBrush or FalseValueBrush for a bool and converts back by comparing colours.
 * ProvideValue returns the instance itself, so XAML can create and configure it inline as a markup
 * extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace WPFCommonFiles.Converters
{
    public class BoolToSolidColorBrushConverter : MarkupExtension, IValueConverter
    {
        public SolidColorBrush TrueValueBrush { get; set; }
        public SolidColorBrush FalseValueBrush { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool) value ? TrueValueBrush : FalseValueBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the Color is compared, so any brush whose colour differs from TrueValueBrush
            // gives false.
            return ((SolidColorBrush)value).Color == TrueValueBrush.Color;
        }
    }
}
