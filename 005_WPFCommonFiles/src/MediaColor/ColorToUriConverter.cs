/*
 * One-way WPF converter that maps a media color to the pattern image URI of the matching media
 * color option.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace WPFCommonFiles.MediaColor
{
    public class ColorToUriConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a Color yields UnsetValue, so the binding falls back to its
            // fallback value.
            if (value == null || !(value is Color))
            {
                return DependencyProperty.UnsetValue;
            }
            
            var colorValue = (Color)value;

            // The option is picked by exact Color equality, alpha included. An unknown color gives
            // null, and so does the transparent Default option, whose pattern is null.
            return MediaColorOptionsProvider.MediaColorOptions
                .FirstOrDefault(mco => mco.Color == colorValue)?
                .ColorPattern;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
