// Stand-in for the PowerPoint interop: a shape on a slide.
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// A shape; TextFrame is null when it holds no text. The shapes of a slide are its top-level
    /// ones, so ParentGroup is null.
    /// </summary>
    public class Shape
    {
        internal Shape(XElement element)
        {
            var body = element.Element(Presentation.P + "txBody");
            if (body != null)
            {
                // PowerPoint separates paragraphs with a carriage return.
                var text = string.Join("\r", body.Elements(Presentation.A + "p")
                    .Select(p => string.Concat(p.Descendants(Presentation.A + "t").Select(t => t.Value))));
                TextFrame = new TextFrame(new TextRange(text));
            }
        }

        public Shape ParentGroup => null;

        public TextFrame TextFrame { get; }
    }
}
