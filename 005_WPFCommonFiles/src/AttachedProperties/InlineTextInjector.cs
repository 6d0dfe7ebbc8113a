/*
 * Rebuilds a TextBlock's Inlines from a format string: placeholders such as {0} become the
 * matching element of the supplied inline sequence, and all other text becomes Runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Documents;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedProperties
{
    public class InlineTextInjector
    {
        private const string formatter_matcher = @"\{\d+\}";
        private readonly TextBlock _textBlock;
        private readonly string _formattedText;
        private readonly IEnumerable<Inline> _textInlines;
        
        public InlineTextInjector(TextBlock textBlock, string formattedText, IEnumerable<Inline> textInlines)
        {
            _textBlock = textBlock ?? throw new ArgumentNullException(nameof(textBlock));
            _formattedText = formattedText ?? throw new ArgumentNullException(nameof(formattedText));
            _textInlines = textInlines ?? throw new ArgumentNullException(nameof(textInlines));
        }

        public void InjectInlines()
        {
            // Splitting on a capturing group keeps the placeholders as tokens: "Press {0} now"
            // gives "Press ", "{0}" and " now". A leading or trailing placeholder also yields
            // empty strings, which become empty Runs.
            var tokens = Regex.Split(_formattedText, NeverTranslateClass.NeverTranslate(@"(\{\d+\})"));
            _textBlock.Inlines.Clear();
            foreach (var token in tokens)
            {
                if (Regex.IsMatch(token, formatter_matcher))
                {
                    var index = GetIndex(token);
                    // An index past the end is dropped, and an inline already in the TextBlock is
                    // not added twice, so "{0} and {0}" shows the first inline once.
                    if (index < _textInlines.Count() && !_textBlock.Inlines.Contains(_textInlines.ElementAt(index)))
                    {
                        _textBlock.Inlines.Add(_textInlines.ElementAt(index));
                    }
                }
                else
                {
                    _textBlock.Inlines.Add(new Run(token));
                }
            }
        }

        private int GetIndex(string formatSpecifier)
        {
            // Digits too large for int make TryParse fail, so a token like {99999999999} maps to
            // index 0.
            int.TryParse(formatSpecifier.Trim('{', '}'), out var index);
            return index;
        }
    }
}
