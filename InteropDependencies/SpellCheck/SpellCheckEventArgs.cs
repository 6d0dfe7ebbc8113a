using System;
using System.Collections.Generic;

namespace InteropDependencies.SpellCheck
{
    /// <summary>
    /// Raised by the engine to have a text checked; the handler sets <see cref="MisspelledRanges"/>.
    /// </summary>
    public class SpellCheckEventArgs : EventArgs
    {
        public SpellCheckEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The character ranges of the misspelled words in <see cref="Text"/>.
        /// </summary>
        public IEnumerable<Range<int>> MisspelledRanges { get; set; }
    }
}
