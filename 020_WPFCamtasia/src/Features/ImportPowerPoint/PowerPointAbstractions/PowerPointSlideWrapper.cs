/*
 * Adapts a single interop slide, exposing its title text, its slide number and image export.
 */
using System.Runtime.InteropServices;

namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointSlideWrapper : IPowerPointSlide
    {
        private Microsoft.Office.Interop.PowerPoint.Slide _pptSlide;

        public PowerPointSlideWrapper(Microsoft.Office.Interop.PowerPoint.Slide slide)
        {
            _pptSlide = slide;
        }

        /// <summary>
        /// The null-conditional chain yields null if any link is null, and the catch also yields
        /// null when PowerPoint raises a COMException while the chain is being read.
        /// </summary>
        public string Title
        {
            get
            {
                try
                {
                    return _pptSlide?.Shapes?.Title?.TextFrame?.TextRange?.Text;
                }
                catch (COMException)
                {
                }

                return null;
            }
        }

        public int Number => _pptSlide.SlideNumber;

        /// <summary>
        /// Passes straight through to Slide.Export: filterName is the graphics filter name, such as
        /// "PNG", and scaleWidth and scaleHeight set the output size.
        /// </summary>
        public void Export(string fileName, string filterName, int scaleWidth, int scaleHeight)
        {
            _pptSlide.Export(fileName, filterName, scaleWidth, scaleHeight);
        }
    }
}
