/*
 * Wraps a PowerPoint COM presentation behind IPowerPointPresentation. The constructor stores the
 * COM object and builds the slide list at once. Slides therefore returns that same list for the
 * wrapper's lifetime, and slides added to the COM presentation later do not appear in it.
 * AspectRatio reads the page setup again on each access.
 */
using System.Collections.Generic;
using PP = Microsoft.Office.Interop.PowerPoint;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public class PowerPointPresentation : IPowerPointPresentation
    {
        private List<IPowerPointSlide> slides;
        private readonly PP.Presentation comPresentation;

        public PowerPointPresentation(PP.Presentation comPresentation)
        {
            this.comPresentation = comPresentation;
            PopulateSlides();
        }

        public void Close()
        {
            comPresentation.Close();
        }
        
        private void PopulateSlides()
        {
            slides = new List<IPowerPointSlide>();
            foreach (var curSlide in comPresentation.Slides)
            {
                slides.Add(new PowerPointSlide(curSlide as PP._Slide));
            }
        }

        public List<IPowerPointSlide> Slides => slides;

        public float AspectRatio
        {
            get
            {
                // HACK: PowerPoint's C# interop returns floats, but internally it's a double.
                // We have to do an unchecked cast to double and back because otherwise, unboxing fails.
                var width = (double)(float)comPresentation.PageSetup.SlideWidth;
                var height = (double)(float)comPresentation.PageSetup.SlideHeight;
                // A height that is not positive returns 0 instead of dividing; for example, 960 by
                // 540 gives about 1.778.
                return (height > 0) ? (float)(width / height) : 0;
            }
        }
    }
}
