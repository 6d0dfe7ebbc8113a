// Stand-in for the PowerPoint interop: a slide of a presentation.
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// A slide read from the package. Export needs PowerPoint's renderer, which the stand-in does
    /// not have, so it fails with a COMException.
    /// </summary>
    public class Slide : _Slide
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        internal Slide(int slideNumber, XElement shapeTree)
        {
            SlideNumber = slideNumber;
            Shapes = new Shapes(shapeTree);
        }

        public int SlideNumber { get; }

        public Shapes Shapes { get; }

        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            throw new COMException("Slides can only be exported by PowerPoint, which is not on this machine.", E_FAIL);
        }
    }
}
