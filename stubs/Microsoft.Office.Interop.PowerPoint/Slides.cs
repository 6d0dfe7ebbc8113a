// Stand-in for the PowerPoint interop: the slides of a presentation.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The slides in show order.
    /// </summary>
    public class Slides : IEnumerable
    {
        private readonly List<Slide> _slides;

        internal Slides(List<Slide> slides)
        {
            _slides = slides;
        }

        public IEnumerator GetEnumerator()
        {
            return _slides.GetEnumerator();
        }
    }
}
