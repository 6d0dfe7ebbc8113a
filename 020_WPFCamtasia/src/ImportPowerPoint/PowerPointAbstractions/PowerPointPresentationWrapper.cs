/*
 * Wraps an interop presentation, exposing its aspect ratio, its slides as wrappers, and closing.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MSPresentation = Microsoft.Office.Interop.PowerPoint.Presentation;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    internal class PowerPointPresentationWrapper : IPowerPointPresentation
    {
        private MSPresentation _pptPresentation;

        public PowerPointPresentationWrapper(MSPresentation presentation)
        {
            _pptPresentation = presentation;
        }

        /// <summary>
        /// SlideWidth over SlideHeight, so 960 by 540 gives about 1.78; a missing page setup, zero
        /// height or a COMException gives 0 instead of throwing.
        /// </summary>
        public float AspectRatio
        {
            get
            {
                try
                {
                    Microsoft.Office.Interop.PowerPoint.PageSetup pageSetup = _pptPresentation?.PageSetup;

                    if (pageSetup == null || pageSetup.SlideHeight == 0)
                    {
                        return (float)0;
                    }

                    return pageSetup.SlideWidth / pageSetup.SlideHeight;
                }
                catch (COMException)
                {
                    return (float)0;
                }
            }
        }

        /// <summary>
        /// Builds a new list on every read, wrapping each slide in the collection's order; COM
        /// errors here are not caught.
        /// </summary>
        public List<IPowerPointSlide> Slides
        {
            get
            {
                List<IPowerPointSlide> slideList = new List<IPowerPointSlide>();

                foreach (Microsoft.Office.Interop.PowerPoint.Slide pptSlide in _pptPresentation.Slides)
                {
                    slideList.Add(new PowerPointSlideWrapper(pptSlide));
                }

                return slideList;
            }
        }

        /// <summary>
        /// The handler calls this on success and on each error raised after the presentation
        /// opened.
        /// </summary>
        public void Close()
        {
            _pptPresentation.Close();
        }
    }
}
