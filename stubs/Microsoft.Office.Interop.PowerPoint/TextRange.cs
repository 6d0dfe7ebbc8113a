// Stand-in for the PowerPoint interop: the text of a text frame.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The text of a text frame, paragraphs separated by carriage returns.
    /// </summary>
    public class TextRange
    {
        internal TextRange(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
