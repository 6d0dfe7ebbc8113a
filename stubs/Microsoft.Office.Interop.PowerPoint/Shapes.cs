// Stand-in for the PowerPoint interop: the shapes of a slide.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The top-level shapes of a slide in drawing order; Title is the title placeholder, or null.
    /// </summary>
    public class Shapes : IEnumerable
    {
        private readonly List<Shape> _shapes = new List<Shape>();

        internal Shapes(XElement shapeTree)
        {
            foreach (var element in shapeTree?.Elements() ?? Enumerable.Empty<XElement>())
            {
                if (element.Name == Presentation.P + "sp" || element.Name == Presentation.P + "grpSp" || element.Name == Presentation.P + "pic")
                {
                    var shape = new Shape(element);
                    _shapes.Add(shape);
                    var placeholder = (string)element.Descendants(Presentation.P + "ph").FirstOrDefault()?.Attribute("type");
                    if (Title == null && element.Name == Presentation.P + "sp" && (placeholder == "title" || placeholder == "ctrTitle"))
                    {
                        Title = shape;
                    }
                }
            }
        }

        public Shape Title { get; }

        public IEnumerator GetEnumerator()
        {
            return _shapes.GetEnumerator();
        }
    }
}
