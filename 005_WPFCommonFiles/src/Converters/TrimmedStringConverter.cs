/*
 * Shortens text to fit a TextBlock's width: it measures the text in the block's font and, when the
 * text is too wide, keeps a tail of it behind a leading ellipsis. The first binding value is the
 * text and the second the TextBlock whose width, padding and font are used. Any other input gives
 * an empty string.
 */
namespace WPFCommonFiles.Converters;

using NeverTranslateNS;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

// Note this should _not_ be done using the ActualWidth and MaxWidth properties of the TextBlock if at all possible.
// Changing the Text will change ActualWidth, causing recursion and a stack overflow.
// Changing MaxWidth would require extra code at all sites.
public class TrimmedStringConverter : IMultiValueConverter
{
    private const string _ellipsis = "...";

    public object Convert(
        object[] values,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        if (values.Length != 2
            || values[1] is not TextBlock reference
            || values[0] is null)
        {
            return string.Empty;
        }

        // A ToString result of null is treated as empty text.
        return GetTrimmedText(reference, values[0].ToString() ?? string.Empty);
    }

    public object[] ConvertBack(
        object value,
        Type[] targetTypes,
        object parameter,
        CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    private static string GetTrimmedText(TextBlock reference, string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        double maxWidth = reference.ActualWidth - reference.Padding.Left - reference.Padding.Right;
        if (MeasureString(reference, text).Width <= maxWidth)
        {
            return text;
        }

        var ellipsisWidth = MeasureString(reference, _ellipsis).Width;

        // The ellipsis goes in front, so the end of the text stays visible; its width is taken off
        // the limit before clipping.
        return _ellipsis + ClipTextToWidth(reference, text, maxWidth - ellipsisWidth);
    }

    /// <summary>
    /// Builds a tail of the text that fits maxWidth by halving: it measures the back half, recurses
    /// into that half if it is too wide, and otherwise keeps it and recurses into the front half
    /// with the width left over. Example: for abcdefg, startIndex is 4 and the back half is efg; if
    /// efg fits, the result is the fitting tail of abcd followed by efg. A single character has an
    /// empty back half, so it is dropped and the recursion stops.
    /// </summary>
    private static string ClipTextToWidth(TextBlock reference, string text, double maxWidth)
    {
        var startIndex = (int)Math.Ceiling(text.Length / 2f);
        var clippedText = text.Substring(startIndex, text.Length / 2);
        if (string.IsNullOrEmpty(clippedText))
        {
            return string.Empty;
        }

        var clippedTextWidth = MeasureString(reference, clippedText).Width;
        if (clippedTextWidth > maxWidth)
        {
            return ClipTextToWidth(reference, clippedText, maxWidth);
        }
        else
        {
            return ClipTextToWidth(reference, text[..startIndex], maxWidth - clippedTextWidth) + clippedText;
        }
    }

    private static Size MeasureString(TextBlock reference, string candidate)
    {
        var formattedText = new FormattedText(
            candidate,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(reference.FontFamily, reference.FontStyle, reference.FontWeight, reference.FontStretch),
            reference.FontSize,
            Brushes.Black,
            new NumberSubstitution(),
            1d);

        return new Size(formattedText.Width, formattedText.Height);
    }
}
