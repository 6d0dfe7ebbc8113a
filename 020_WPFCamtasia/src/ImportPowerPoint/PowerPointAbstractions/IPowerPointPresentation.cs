/*
 * Presentation contract: a Close call, a slide list and a float aspect ratio.
 */
using System.Collections.Generic;

namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public interface IPowerPointPresentation
    {
        void Close();
        List<IPowerPointSlide> Slides { get; }
        float AspectRatio { get; }
    }
}
