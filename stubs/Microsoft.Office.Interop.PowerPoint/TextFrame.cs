// Stand-in for the PowerPoint interop: the text frame of a shape.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The text area of a shape.
    /// </summary>
    public class TextFrame
    {
        internal TextFrame(TextRange textRange)
        {
            TextRange = textRange;
        }

        public TextRange TextRange { get; }
    }
}
