/*
 * Fills a TextBlock with Runs built from UnformattedString. Each single-character placeholder,
 * such as {1}, is replaced by the argument at that index, colored with the brush at the same index
 * in StringFormatColors. Replacing the string or either collection rebuilds at once and throws
 * CollectionsOutOfSyncException when the collection lengths differ. Edits inside a collection are
 * ignored until both lengths match again. Those edits reach the behavior through CollectionChanged
 * subscriptions kept by the CLR setters and the property-changed callbacks.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace WPFSharedFiles.Shortcuts
{
    public class TextBlockColorFormattedStringBehavior : Behavior<System.Windows.Controls.TextBlock>
    {
        public static readonly DependencyProperty UnformattedStringProperty =
            DependencyProperty.Register("UnformattedString", typeof(string), typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(string.Empty, OnUnformattedStringChanged));

        public static readonly DependencyProperty StringFormatArgumentsProperty =
            DependencyProperty.Register("StringFormatArguments", typeof(ObservableCollection<string>), typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(new ObservableCollection<string>(), OnStringFormatArgumentsChanged));

        public static readonly DependencyProperty StringFormatColorsProperty =
            DependencyProperty.Register("StringFormatColors", typeof(ObservableCollection<Brush>), typeof(TextBlockColorFormattedStringBehavior),
                new PropertyMetadata(null, OnStringFormatColorsChanged));

        /// <summary>
        /// The literal pattern captures one character in braces. The capture group makes
        /// Regex.Split keep each placeholder as its own element.
        /// </summary>
        private static readonly string _formatRegex = NeverTranslateClass.NeverTranslate(@"(\{.})");

        public TextBlockColorFormattedStringBehavior()
        {
            // Going through the CLR setter also subscribes the handler to the new collection.
            StringFormatArguments = new ObservableCollection<string>();
        }

        public string UnformattedString
        {
            get => (string)GetValue(UnformattedStringProperty);
            set => SetValue(UnformattedStringProperty, value);
        }

        private static void OnUnformattedStringChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TextBlockColorFormattedStringBehavior)sender).OnUnformattedStringChanged();
        }

        private void OnUnformattedStringChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        public ObservableCollection<string> StringFormatArguments
        {
            get => (ObservableCollection<string>)GetValue(StringFormatArgumentsProperty);
            // Values set by binding or styles skip this CLR setter; the changed callback subscribes
            // them to CollectionChanged.
            set
            {
                // Detach from the collection being replaced, so its later edits no longer rebuild
                // this behavior.
                if (StringFormatArguments != null)
                {
                    StringFormatArguments.CollectionChanged -= FormatArgumentsChangedHandler;
                }

                SetValue(StringFormatArgumentsProperty, value);

                if (value != null)
                {
                    // SetValue has already run the changed callback, which subscribed the handler,
                    // so removing it first keeps a single subscription.
                    value.CollectionChanged -= FormatArgumentsChangedHandler;
                    value.CollectionChanged += FormatArgumentsChangedHandler;
                }
            }
        }

        private static void OnStringFormatArgumentsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;

            if (e.OldValue is ObservableCollection<string> oldArguments)
            {
                oldArguments.CollectionChanged -= behavior.FormatArgumentsChangedHandler;
            }

            if (e.NewValue is ObservableCollection<string> newArguments)
            {
                // Removing before adding leaves exactly one subscription, however many times a
                // collection is attached.
                newArguments.CollectionChanged -= behavior.FormatArgumentsChangedHandler;
                newArguments.CollectionChanged += behavior.FormatArgumentsChangedHandler;
            }

            behavior.OnStringFormatArgumentsChanged();
        }

        private void FormatArgumentsChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A count mismatch means the two lists are being edited one after the other, so the
            // rebuild waits until they match instead of throwing. Without colors the rebuild would
            // return early anyway.
            if (StringFormatColors != null && StringFormatArguments.Count != StringFormatColors.Count)
            {
                return;
            }

            FillTextBlockWithFormattedInlines();
        }

        private void OnStringFormatArgumentsChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        public ObservableCollection<Brush> StringFormatColors
        {
            get => (ObservableCollection<Brush>)GetValue(StringFormatColorsProperty);
            set
            {
                if (StringFormatColors != null)
                {
                    StringFormatColors.CollectionChanged -= FormatColorsChangedHandler;
                }

                SetValue(StringFormatColorsProperty, value);

                if (value != null)
                {
                    value.CollectionChanged -= FormatColorsChangedHandler;
                    value.CollectionChanged += FormatColorsChangedHandler;
                }
            }
        }

        private static void OnStringFormatColorsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;

            if (e.OldValue is ObservableCollection<Brush> oldColors)
            {
                oldColors.CollectionChanged -= behavior.FormatColorsChangedHandler;
            }

            if (e.NewValue is ObservableCollection<Brush> newColors)
            {
                newColors.CollectionChanged -= behavior.FormatColorsChangedHandler;
                newColors.CollectionChanged += behavior.FormatColorsChangedHandler;
            }

            behavior.OnStringFormatColorsChanged();
        }

        private void FormatColorsChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same wait as for the arguments, with the roles of the two collections swapped.
            if (StringFormatArguments != null && StringFormatArguments.Count != StringFormatColors.Count)
            {
                return;
            }

            FillTextBlockWithFormattedInlines();
        }

        private void OnStringFormatColorsChanged()
        {
            FillTextBlockWithFormattedInlines();
        }

        private void FillTextBlockWithFormattedInlines()
        {
            // Nothing is drawn until the behavior is attached and all three inputs are non-null.
            if (AssociatedObject == null || StringFormatArguments == null || StringFormatColors == null || UnformattedString == null)
            {
                return;
            }

            if (StringFormatArguments.Count != StringFormatColors.Count)
            {
                throw new CollectionsOutOfSyncException();
            }

            // Clearing first keeps a rebuild from appending to the previous output.
            AssociatedObject.Inlines.Clear();
            ReplaceTextWithFormattedInlinesWithColor();
        }

        private void ReplaceTextWithFormattedInlinesWithColor()
        {
            // For "Press {0} to {1}" the split gives "Press ", "{0}", " to ", "{1}" and a trailing
            // empty string, which the filter drops.
            string[] textBlocks = Regex.Split(UnformattedString, _formatRegex);

            foreach (var textBlock in textBlocks.Where(c => !string.IsNullOrEmpty(c)))
            {
                AssociatedObject.Inlines.Add(CreateFormattedInlineForText(textBlock));
            }
        }

        private Inline CreateFormattedInlineForText(string chunk)
        {
            Inline inlineToAdd = new Run(chunk);

            // A placeholder with non-numeric content, such as {x}, stays literal text. A numeric
            // index with no matching argument, such as {5} with two arguments, makes the indexer
            // throw ArgumentOutOfRangeException.
            if (Regex.IsMatch(chunk, _formatRegex) && CalculateFormatIndex(chunk, out int formatIndex))
            {
                string formattedText = StringFormatArguments[formatIndex];
                inlineToAdd = WrapTextInColorInline(formattedText, formatIndex);
            }

            return inlineToAdd;
        }

        private bool CalculateFormatIndex(string chunk, out int formatIndex)
        {
            // Trimming the braces turns "{3}" into "3", which parses to index 3.
            return int.TryParse(chunk.Trim('{', '}'), out formatIndex);
        }

        private Inline WrapTextInColorInline(string formattedText, int formatIndex)
        {
            var inline = new Run(formattedText);
            // Arguments and brushes are paired by index, which is why their counts must match.
            inline.Foreground = StringFormatColors[formatIndex];

            return inline;
        }
    }
}
