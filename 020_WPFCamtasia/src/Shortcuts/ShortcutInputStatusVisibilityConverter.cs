/*
 * One-way converter that shows an element only while a shortcut is awaiting input.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFCamtasia.Shortcuts
{
    [ValueConversion(typeof(ShortcutInputStatus), typeof(Visibility))]
    public class ShortcutInputStatusVisibilityConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unassigned and Assigned both collapse. A value that is not a ShortcutInputStatus
            // fails the cast.
            return (ShortcutInputStatus)value == ShortcutInputStatus.AwaitingInput ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
