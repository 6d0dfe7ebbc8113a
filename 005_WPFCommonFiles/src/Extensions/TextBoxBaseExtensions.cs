/*
 * Returns the spelling error at the caret of a TextBox or RichTextBox. Any other type, or a caret
 * that is not on a misspelled word, yields null.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Extensions
{
    public static class TextBoxBaseExtensions
    {
        public static SpellingError GetSpellingError<TTextBoxBase>(this TTextBoxBase box)
        {
            SpellingError spellingError = null;

            var source = box as TextBox;

            if (source != null)
            {
                spellingError = source.GetSpellingError(source.CaretIndex);
            }
            else
            {
                // A RichTextBox locates its caret with a TextPointer rather than an integer index.
                var richTextBox = box as RichTextBox;

                if (richTextBox != null)
                {
                    spellingError = richTextBox.GetSpellingError(richTextBox.CaretPosition);
                }
            }

            return spellingError;
        }
    }
}
