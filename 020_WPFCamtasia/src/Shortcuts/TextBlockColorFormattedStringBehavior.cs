/*
 * Behaviour that fills its TextBlock with inline runs built from UnformattedString. Placeholders
 * such as "{0}" are replaced by the argument at that index, painted with the brush at the same
 * index. Changing any of the three properties, or the contents of either collection, clears and
 * rebuilds the inlines. Nothing is rendered until the TextBlock is attached and all three values
 * are non-null.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFCamtasia.Shortcuts
{
    public class TextBlockColorFormattedStringBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// Matches a brace, exactly one character and a closing brace, so only single-character
        /// placeholders like "{0}" through "{9}" are recognised. The capture group makes
        /// Regex.Split keep each placeholder as its own chunk.
        /// </summary>
        private static readonly string _formatRegex = NeverTranslateClass.NeverTranslate("(\\{.})");

        /// <summary>
        /// Defaults to an empty string, so an attached TextBlock can render before the text is
        /// bound, once both collections are set.
        /// </summary>
        public static readonly DependencyProperty UnformattedStringProperty =
            DependencyProperty.Register("UnformattedString", typeof(string),
                typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(string.Empty, OnUnformattedStringChanged));

        public string UnformattedString
        {
            get => (string)GetValue(UnformattedStringProperty);
            set => SetValue(UnformattedStringProperty, value);
        }

        private static void OnUnformattedStringChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;
            behavior.OnUnformattedStringChanged();
        }

        private void OnUnformattedStringChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        public static readonly DependencyProperty StringFormatArgumentsProperty =
            DependencyProperty.Register("StringFormatArguments", typeof(ObservableCollection<string>),
                typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(null, OnStringFormatArgumentsChanged));

        /// <summary>
        /// Besides replacing the whole collection, adding or removing items also triggers a rebuild
        /// through the CollectionChanged handler.
        /// </summary>
        public ObservableCollection<string> StringFormatArguments
        {
            get => (ObservableCollection<string>)GetValue(StringFormatArgumentsProperty);
            set
            {
                // Detaches from the previous collection before swapping, so a replaced collection
                // no longer triggers rebuilds.
                if (StringFormatArguments != null)
                {
                    StringFormatArguments.CollectionChanged
                        -= FormatArgumentsChangedHandler;
                }

                SetValue(StringFormatArgumentsProperty, value);

                if (value != null)
                {
                    value.CollectionChanged
                        += FormatArgumentsChangedHandler;
                }
            }
        }

        private static void OnStringFormatArgumentsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;
            behavior.OnStringFormatArgumentsChanged();
        }

        private void FormatArgumentsChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            FillTextBlockWithFormattedInlines();
        }

        private void OnStringFormatArgumentsChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        public static readonly DependencyProperty StringFormatColorsProperty =
            DependencyProperty.Register("StringFormatColors", typeof(ObservableCollection<Brush>),
                typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(null, OnStringFormatColorsChanged));

        /// <summary>
        /// Must stay index-aligned with StringFormatArguments; the brush at index i colours the
        /// argument at index i.
        /// </summary>
        public ObservableCollection<Brush> StringFormatColors
        {
            get => (ObservableCollection<Brush>)GetValue(StringFormatColorsProperty);
            set
            {
                if (StringFormatColors != null)
                {
                    StringFormatColors.CollectionChanged
                        -= FormatColorsChangedHandler;
                }

                SetValue(StringFormatColorsProperty, value);

                if (value != null)
                {
                    value.CollectionChanged
                        += FormatColorsChangedHandler;
                }
            }
        }

        private static void OnStringFormatColorsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;
            behavior.OnStringFormatColorsChanged();
        }

        private void FormatColorsChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            FillTextBlockWithFormattedInlines();
        }

        private void OnStringFormatColorsChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        /// <summary>
        /// Quietly does nothing while any input is missing, because bindings may arrive in any
        /// order.
        /// </summary>
        private void FillTextBlockWithFormattedInlines()
        {
            if (AssociatedObject == null
                || StringFormatArguments == null
                || StringFormatColors == null
                || UnformattedString == null)
            {
                return;
            }

            // For example, two arguments with one colour throws, so parallel collections must be
            // updated to matching counts before a rebuild fires.
            if (StringFormatArguments.Count != StringFormatColors.Count)

            {
                throw new CollectionsOutOfSyncException();
            }

            // Clears before rebuilding, so the inlines always reflect only the current inputs.
            AssociatedObject.Inlines.Clear();

            ReplaceTextWithFormattedInlinesWithColor();
        }

        private void ReplaceTextWithFormattedInlinesWithColor()
        {
            // Example: "Press {0} now" splits into "Press ", "{0}" and " now". Empty pieces, such
            // as the one before a leading placeholder, are dropped.
            string[] splitText = Regex.Split(UnformattedString, _formatRegex).Where(c => !string.IsNullOrEmpty(c)).ToArray();
            foreach (string chunk in splitText)
            {
                AssociatedObject.Inlines.Add(CreateFormattedInlineForText(chunk));
            }
        }

        private Inline CreateFormattedInlineForText(string chunk)
        {
            Inline textInline = new Run(chunk);
            // A chunk such as "{a}" matches the pattern but fails the integer parse, so it stays
            // as literal text. A parsed index beyond the collection count, such as "{5}" with two
            // arguments, throws ArgumentOutOfRangeException.
            if (Regex.IsMatch(chunk, _formatRegex) && CalculateFormatIndex(chunk, out int formatIndex))
            {
                string formattedText = StringFormatArguments[formatIndex];
                textInline = WrapTextInColorInline(formattedText, formatIndex);
            }

            return textInline;
        }

        private bool CalculateFormatIndex(string chunk, out int formatIndex)
        {
            // Strips only the outer braces, so "{3}" parses as 3.
            return int.TryParse(chunk.Trim(new[] { '{', '}' }), out formatIndex);
        }

        private Inline WrapTextInColorInline(string formattedText, int formatIndex)
        {
            return new Run(formattedText) { Foreground = StringFormatColors[formatIndex] };
        }
    }
}
