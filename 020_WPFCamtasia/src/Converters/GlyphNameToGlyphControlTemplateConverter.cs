/*
 * Turns a resource key into the ControlTemplate found by looking it up from the application's main
 * window. Only the forward direction is supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPFCamtasia.Converters
{
    public class GlyphNameToGlyphControlTemplateConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // FindResource throws when the key cannot be found; the as cast yields null when the
            // resource exists but is not a ControlTemplate.
            return Application.Current.MainWindow.FindResource(value) as ControlTemplate;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
