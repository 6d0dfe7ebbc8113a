/*
 * Wraps an interop slide, giving its title text, its number and image export.
 */
using System.Runtime.InteropServices;
using MSSlide = Microsoft.Office.Interop.PowerPoint.Slide;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointSlideWrapper : IPowerPointSlide
    {
        private MSSlide _pptSlide;

        public PowerPointSlideWrapper(MSSlide slide)
        {
            _pptSlide = slide;
        }

        public string Title
        {
            get
            {
                try
                {
                    // A missing link anywhere in the chain gives null, and a COMException while
                    // reading also gives null, so callers treat both as no title.
                    return _pptSlide?.Shapes?.Title?.TextFrame?.TextRange?.Text;
                }
                catch (COMException)
                {
                    return null;
                }
            }
        }

        public int Number => _pptSlide.SlideNumber;

        public void Export(string fileName, string filterName, int scaleWidth, int scaleHeight)
        {
            // Passes the file name, filter and pixel size straight to PowerPoint's export; errors
            // propagate.
            _pptSlide.Export(fileName, filterName, scaleWidth, scaleHeight);
        }
    }
}
