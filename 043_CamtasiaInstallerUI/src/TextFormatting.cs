/*
 * Adds two attached properties to TextBlock, FormattedText and Inlines, and rebuilds the block's
 * content whenever either changes. The text is split at placeholders such as {0}, each piece
 * becomes a Run, and the items of Inlines are inserted after the runs by position. The number
 * inside a placeholder does not pick an inline; only order counts.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NeverTranslateNS;

namespace CamtasiaInstallerUI
{
    public static class TextFormatting
    {
        /// <summary>
        /// The default collection is a single instance given to every TextBlock that has not set
        /// its own.
        /// </summary>
        static readonly DependencyProperty InlinesProperty =
            DependencyProperty.RegisterAttached(
                NeverTranslateClass.NeverTranslate("Inlines"),
                typeof(ObservableCollection<Inline>),
                typeof(TextBlock),
                new FrameworkPropertyMetadata(
                    new ObservableCollection<Inline>(),
                    FrameworkPropertyMetadataOptions.AffectsMeasure,
                    OnInlinesPropertyChanged));

        public static void SetInlines(
            DependencyObject textBlock,
            ObservableCollection<Inline> inlines)
        {
            textBlock.SetValue(InlinesProperty, inlines);
        }

        public static ObservableCollection<Inline> GetInlines(
            DependencyObject textBlock)
        {
            return (ObservableCollection<Inline>)textBlock.GetValue(
                InlinesProperty);
        }

        static void OnInlinesPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Values set on anything but a TextBlock are stored without changing any content.
            if (!(d is TextBlock textBlock)) return;

            SetTextBlockInlines(textBlock);
        }

        static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached(
                NeverTranslateClass.NeverTranslate("FormattedText"),
                typeof(string),
                typeof(TextBlock),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.AffectsMeasure,
                    OnFormattedTextPropertyChanged));

        public static void SetFormattedText(
            DependencyObject textBlock,
            string value)
        {
            textBlock.SetValue(FormattedTextProperty, value);
        }

        public static string GetFormattedText(
            DependencyObject textBlock)
        {
            return (string)textBlock.GetValue(FormattedTextProperty);
        }

        static void OnFormattedTextPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TextBlock textBlock)) return;

            SetTextBlockInlines(textBlock);
        }

        static void SetTextBlockInlines(TextBlock textBlock)
        {
            var expression = GetFormattedText(textBlock);
            var span = GetInlines(textBlock);

            // Collects the literal placeholder texts, e.g. "{0}" and "{1}", to use as split
            // separators.
            var delimiterExpressions = Regex.Matches(expression, NeverTranslateClass.NeverTranslate(@"\{\d+\}"))
                .Cast<Match>()
                .Select(match => match.Value);

            // "Click {0} to open {1}." splits into "Click ", " to open " and "."; with no
            // placeholders the whole text, even an empty one, becomes a single run.
            var splittedExpressions = delimiterExpressions.Any()
                ? expression.Split(delimiterExpressions.ToArray(), System.StringSplitOptions.None)
                : new[] { expression };

            // The content is rebuilt from scratch each time, so earlier runs do not pile up.
            textBlock.Inlines.Clear();
            var index = 0;
            foreach (var run in splittedExpressions.Select(item => new Run(item)))
            {
                textBlock.Inlines.Add(run);
                // Each run is followed by the next inline while any remain; surplus inlines are
                // dropped, and runs beyond the inline count stand alone.
                if (span.Count > index)
                    textBlock.Inlines.Add(span[index++]);
            }
        }
    }
}
