/*
 * Fills a TextBlock with Runs built from UnformattedString. Each single-character placeholder such
 * as {0} is replaced by the argument at that index, shown in the brush at the same index of
 * StringFormatColors. Changing the string, either collection, or the contents of either collection
 * rebuilds every inline. Collection edits are ignored while the two counts differ. A direct
 * property change with mismatched counts throws CollectionsOutOfSyncException.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCommonFiles.Exceptions;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class TextBlockColorFormattedStringBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// Going through the property setter gives each instance its own argument collection and
        /// subscribes to it. Otherwise every instance would share the single default collection
        /// from the metadata.
        /// </summary>
        public TextBlockColorFormattedStringBehavior()
        {
            StringFormatArguments = new ObservableCollection<string>();
        }

        public static readonly DependencyProperty UnformattedStringProperty = DependencyProperty.Register(
            nameof(UnformattedString),
            typeof(string),
            typeof(TextBlockColorFormattedStringBehavior),
            new PropertyMetadata(string.Empty, OnUnformattedStringChanged));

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


        public static readonly DependencyProperty StringFormatArgumentsProperty = DependencyProperty.Register(
            nameof(StringFormatArguments),
            typeof(ObservableCollection<string>),
            typeof(TextBlockColorFormattedStringBehavior),
            new PropertyMetadata(new ObservableCollection<string>(), OnStringFormatArgumentsChanged));

        public ObservableCollection<string> StringFormatArguments
        {
            get => (ObservableCollection<string>)GetValue(StringFormatArgumentsProperty);
            set
            {
                // The setter only runs for assignments made in code; values set through a binding
                // or XAML skip it and are subscribed in the changed callback instead.
                if (StringFormatArguments != null)
                {
                    // The old collection is unsubscribed so its later edits no longer rebuild this
                    // TextBlock.
                    StringFormatArguments.CollectionChanged -= FormatArgumentsChangedHandler;
                }
                SetValue(StringFormatArgumentsProperty, value);
                if (value != null)
                {
                    // Removing the handler before adding it keeps it attached once, since both
                    // this setter and the changed callback subscribe the same collection.
                    value.CollectionChanged -= FormatArgumentsChangedHandler;
                    value.CollectionChanged += FormatArgumentsChangedHandler;
                }
            }
        }

        /// <summary>
        /// Runs for values set by bindings, XAML or the setter; it moves the subscription and then
        /// rebuilds.
        /// </summary>
        private static void OnStringFormatArgumentsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (TextBlockColorFormattedStringBehavior)sender;
            if (e.OldValue is ObservableCollection<string> oldArguments)
            {
                oldArguments.CollectionChanged -= behavior.FormatArgumentsChangedHandler;
            }
            if (e.NewValue is ObservableCollection<string> newArguments)
            {
                newArguments.CollectionChanged -= behavior.FormatArgumentsChangedHandler;
                newArguments.CollectionChanged += behavior.FormatArgumentsChangedHandler;
            }
            behavior.OnStringFormatArgumentsChanged();
        }

        private void FormatArgumentsChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Skipping the rebuild while counts differ lets callers add an argument and its colour
            // in two steps without tripping the count check that throws. For example, 2 arguments
            // with 1 colour waits for the second colour.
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


        /// <summary>
        /// Defaults to null, so nothing is rendered until colours are supplied.
        /// </summary>
        public static readonly DependencyProperty StringFormatColorsProperty = DependencyProperty.Register(
            nameof(StringFormatColors),
            typeof(ObservableCollection<Brush>),
            typeof(TextBlockColorFormattedStringBehavior),
            new PropertyMetadata(null, OnStringFormatColorsChanged));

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
            // Mirrors the arguments handler: edits that leave the two collections with different
            // counts are ignored until they match again.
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

        /// <summary>
        /// The pattern matches a brace, exactly one character, and a closing brace. Its capture
        /// group makes Regex.Split keep each placeholder as its own chunk. "{10}" has two
        /// characters inside, so it is not matched and stays plain text.
        /// </summary>
        private static readonly string _formatRegex = NeverTranslateClass.NeverTranslate(@"(\{.})");

        private void FillTextBlockWithFormattedInlines()
        {
            // Returns quietly before attachment or while any input is null, so the TextBlock keeps
            // its earlier content.
            if (AssociatedObject == null || StringFormatArguments == null || StringFormatColors == null || UnformattedString == null)
            {
                return;
            }
            // Unlike the collection-edit handlers, a direct property change with mismatched counts
            // is treated as an error and throws.
            if (StringFormatArguments.Count != StringFormatColors.Count)
            {
                throw new CollectionsOutOfSyncException();
            }
            // Clearing first replaces whatever the TextBlock showed, including text set through
            // its Text property.
            AssociatedObject.Inlines.Clear();
            ReplaceTextWithFormattedInlinesWithColor();
        }
        private void ReplaceTextWithFormattedInlinesWithColor()
        {
            // Split yields empty strings around placeholders at the edges. For example, "{0} done"
            // gives "", "{0}" and " done", and the filter drops the empty one.
            var textChunksSplitByFormattingPoints = Regex.Split(UnformattedString, _formatRegex).Where(c => !string.IsNullOrEmpty(c));
            foreach (string chunk in textChunksSplitByFormattingPoints)
            {
                AssociatedObject.Inlines.Add(CreateFormattedInlineForText(chunk));
            }
        }
        /// <summary>
        /// Text chunks become plain Runs. A placeholder chunk becomes a coloured Run holding the
        /// argument, but only if its inside parses as an integer.
        /// </summary>
        private Inline CreateFormattedInlineForText(string chunk)
        {
            Inline formattedInline = new Run(chunk);
            // A placeholder such as "{a}" matches the pattern but fails to parse, so it is shown
            // literally.
            if (Regex.IsMatch(chunk, _formatRegex) &&
                CalculateFormatIndex(chunk, out int formatIndex))
            {
                // An index beyond the argument count throws. For example, "{5}" with 2 arguments
                // throws ArgumentOutOfRangeException.
                string formatArgument = StringFormatArguments[formatIndex];
                formattedInline = WrapTextInColorInline(formatArgument, formatIndex);
            }
            return formattedInline;
        }

        private bool CalculateFormatIndex(string chunk, out int formatIndex)
        {
            // Trimming both brace characters leaves the single inner character, so "{3}" yields 3.
            return int.TryParse(
                chunk.Trim(new char[] { '{', '}' }), out formatIndex);
        }

        private Inline WrapTextInColorInline(string formattedText, int formatIndex)
        {
            // The colour at the same index as the argument gives the Run its foreground.
            return new Run(formattedText) { Foreground = StringFormatColors[formatIndex] };
        }
    }
}
