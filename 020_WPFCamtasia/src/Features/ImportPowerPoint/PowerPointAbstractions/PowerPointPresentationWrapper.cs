/*
 * Adapts an interop presentation to IPowerPointPresentation, exposing the slide page's aspect
 * ratio, a wrapper for each slide, and closing the presentation.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    internal class PowerPointPresentationWrapper : IPowerPointPresentation
    {
        private Microsoft.Office.Interop.PowerPoint.Presentation _pptPresentation;

        public PowerPointPresentationWrapper(Microsoft.Office.Interop.PowerPoint.Presentation presentation)
        {
            _pptPresentation = presentation;
        }

        /// <summary>
        /// Slide width divided by height; for example, 960 by 540 points gives about 1.78. It
        /// returns 0 when there is no presentation, no page setup, a zero height, or when a
        /// COMException is raised, so callers have to read 0 as unknown.
        /// </summary>
        public float AspectRatio
        {
            get
            {
                try
                {
                    Microsoft.Office.Interop.PowerPoint.PageSetup pageSetup = _pptPresentation?.PageSetup;

                    if (pageSetup == null || pageSetup.SlideHeight == 0)
                        return 0f;

                    return pageSetup.SlideWidth / pageSetup.SlideHeight;
                }
                catch (COMException)
                {
                }

                return 0f;
            }
        }

        public List<IPowerPointSlide> Slides
        {
            get
            {
                var result = new List<IPowerPointSlide>();
                // A new list is built on every access, with one wrapper per slide in presentation
                // order; COM errors raised here are not caught.
                foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in _pptPresentation.Slides)
                {
                    result.Add(new PowerPointSlideWrapper(slide));
                }

                return result;
            }
        }

        /// <summary>
        /// Forwards to the interop Close on the wrapped presentation.
        /// </summary>
        public void Close()
        {
            _pptPresentation.Close();
        }
    }
}
