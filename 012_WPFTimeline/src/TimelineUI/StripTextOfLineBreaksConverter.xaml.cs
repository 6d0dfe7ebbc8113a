/*
 * Value converter that turns multi-line text into one line separated by spaces, for one-way
 * bindings.
 */
using NeverTranslateNS;
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Joins the lines of a text into a single line separated by spaces.
    /// </summary>
    public class StripTextOfLineBreaksConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Environment.NewLine comes before the single characters, and RemoveEmptyEntries drops
            // blank lines, so "a", two line breaks, "b" becomes "a b".
            string[] lines = ((string)value).Split(new string[] { Environment.NewLine, "\n".NeverTranslate(), "\v".NeverTranslate(), "\r".NeverTranslate() }, StringSplitOptions.RemoveEmptyEntries);
            return String.Join(" ".NeverTranslate(), lines);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so the binding must be one-way.
            throw new NotImplementedException();
        }
    }
}
