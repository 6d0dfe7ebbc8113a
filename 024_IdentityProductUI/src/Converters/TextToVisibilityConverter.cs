using System;
using System.Windows;
using System.Windows.Data;

namespace Identity.Product.UI.Converters
{

    /// <inheritdoc />
    /// <summary>
    /// Converter to translate Text to Visibility dependent on Text property
    /// XAML designer is kind of dumb about getting Text property from dependency object.
    /// This makes it POSSIBLE to show an error message.
    /// </summary>
    public class TextToVisibilityConverter : IValueConverter
    {
        /// <inheritdoc />
        /// <summary>
        /// This code is simple
        /// No error handling required to convert from string to visibility
        /// visible if string has contents not empty
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a string counts as empty, so null, "" and non-string values all
            // collapse; whitespace-only text stays visible.
            return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a visibility cannot be turned back into the text that produced it.
            throw new NotImplementedException();
        }
    }
}
