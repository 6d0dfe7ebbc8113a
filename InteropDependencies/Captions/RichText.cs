using System.Collections.Generic;

namespace InteropDependencies.Captions
{
    /// <summary>
    /// Caption text as the engine stores it: the plain text and the character ranges that are bold or
    /// italic.
    /// </summary>
    public class RichText
    {
        /// <summary>
        /// Empty text with no formatting.
        /// </summary>
        public RichText()
            : this(string.Empty, new List<Range<int>>(), new List<Range<int>>())
        {
        }

        public RichText(string text, List<Range<int>> boldRanges, List<Range<int>> italicRanges)
        {
            Text = text;
            BoldRanges = boldRanges;
            ItalicRanges = italicRanges;
        }

        public string Text { get; }

        public List<Range<int>> BoldRanges { get; }

        public List<Range<int>> ItalicRanges { get; }
    }
}
