using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using InteropDependencies;
using InteropDependencies.SpellCheck;

namespace WPFCommonFiles.SpellCheck
{
    /// <summary>
    /// This class is used to get the correct indexes for the "misspelled" ranges for a given text.
    /// We create a text box with the provided text and use the IsSpellCheckEnabled and GetNextSpellingErrorCharacterIndex
    /// methods to find the misspelled words in the text. Since this method requires that the text box is rendered
    /// with the text, we cache it off so we don't have to re-render it with the same text.
    /// </summary>
    public class SpellCheckService : ISpellCheckService
    {
        private readonly ISpellCheckGate _spellCheckGate;

        private readonly TextBox _cachableTextBox = new TextBox();

        public SpellCheckService(ISpellCheckGate spellCheckGate)
        {
            _spellCheckGate = spellCheckGate ?? throw new ArgumentNullException(nameof(spellCheckGate));
            _spellCheckGate.GetMisspelledRanges += OnGetMisspelledRanges;

            // Turn on spell checking
            _cachableTextBox.SpellCheck.IsEnabled = true;
        }

        /// <summary>
        /// Answers the gate's request synchronously by filling the event args, so the result must
        /// be set before the handler returns.
        /// </summary>
        private void OnGetMisspelledRanges(object sender, SpellCheckEventArgs e)
        {
            e.MisspelledRanges = GetMisspelledRanges(e.Text);
        }

        /// <summary>
        /// Ranges are collected by walking backward from the end, so the list runs from the last
        /// error to the first. Each range is [start, start + length).
        /// </summary>
        public IEnumerable<Range<int>> GetMisspelledRanges(string text)
        {
            var ranges = new List<Range<int>>();

            // Cache off a TextBox object, so it doesn't have to be re-rendered on each call, unless we change it
            if (text.Length > _cachableTextBox.Text.Length && text.StartsWith(_cachableTextBox.Text))
            {
                // Appending only the new suffix keeps the existing content when the text grows by
                // extension, for example while the user is typing. Any other change replaces the
                // whole text.
                _cachableTextBox.Text += text.Substring(_cachableTextBox.Text.Length);
            }
            else
            {
                _cachableTextBox.Text = text;
            }

            // Starting at Text.Length scans the full text backward. The loop ends when the method
            // returns a negative index because no earlier error remains.
            var index = _cachableTextBox.GetNextSpellingErrorCharacterIndex(_cachableTextBox.Text.Length, LogicalDirection.Backward);
            while (index >= 0)
            {
                var start = _cachableTextBox.GetSpellingErrorStart(index);
                var length = _cachableTextBox.GetSpellingErrorLength(index);
                ranges.Add(new Range<int>(start, start + length));
                index = _cachableTextBox.GetNextSpellingErrorCharacterIndex(index, LogicalDirection.Backward);
            }

            return ranges;
        }

        /// <summary>
        /// A throwaway TextBox is used so the cached box used for range lookups is left as it is.
        /// </summary>
        public bool HasSpellingError(string text)
        {
            var textbox = new TextBox
            {
                SpellCheck =
                {
                    IsEnabled = true
                },
                Text = text
            };

            // Spell checking is switched off after the query so the temporary box holds no checker
            // state.
            var hasError = textbox.GetNextSpellingErrorCharacterIndex(0, LogicalDirection.Forward) != -1;
            textbox.SpellCheck.IsEnabled = false;

            return hasError;
        }

        /// <summary>
        /// Returns the suggestions for the first misspelling only, or an empty sequence if none is
        /// found. ToList takes the results before checking is turned off.
        /// </summary>
        public IEnumerable<string> GetSpellingSuggestions(string text)
        {
            var textBox = new TextBox();
            textBox.SpellCheck.IsEnabled = true;
            textBox.Text = text;

            var suggestions = Enumerable.Empty<string>();
            var index = textBox.GetNextSpellingErrorCharacterIndex(0, LogicalDirection.Forward);
            if (index != -1)
            {
                suggestions = textBox.GetSpellingError(index).Suggestions.ToList();
            }

            //To turn off spell checking
            textBox.SpellCheck.IsEnabled = false;

            return suggestions;
        }

        public void CorrectSpelling(string originalText, string suggestedText)
        {
            var correctedText = GetCorrectedSpelling(originalText, suggestedText);

            _spellCheckGate.CorrectText(correctedText);
        }

        /// <summary>
        /// Replaces only the first misspelled word with suggestedText. If no error is found,
        /// originalText comes back unchanged.
        /// </summary>
        private string GetCorrectedSpelling(string originalText, string suggestedText)
        {
            var textBox = new TextBox
            {
                SpellCheck =
                {
                    IsEnabled = true
                },
                Text = originalText
            };

            var index = textBox.GetNextSpellingErrorCharacterIndex(0, LogicalDirection.Forward);
            var error = index != -1 ? textBox.GetSpellingError(index) : null;
            error?.Correct(suggestedText);

            textBox.SpellCheck.IsEnabled = false;

            return textBox.Text;
        }
    }
}
