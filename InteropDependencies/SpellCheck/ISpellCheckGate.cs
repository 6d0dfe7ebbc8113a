using System;

namespace InteropDependencies.SpellCheck
{
    /// <summary>
    /// Gate through which the engine asks managed code for the misspelled words of a text.
    /// </summary>
    public interface ISpellCheckGate
    {
        event EventHandler<SpellCheckEventArgs> GetMisspelledRanges;

        /// <summary>
        /// Hands the engine the text with a misspelled word replaced by the chosen suggestion.
        /// </summary>
        void CorrectText(string correctedText);
    }
}
