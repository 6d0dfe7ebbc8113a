using System.Collections.Generic;

namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    /// <summary>
    /// Represents a PowerPoint presentation.
    /// </summary>
    public interface IPowerPointPresentation
    {
        /// <summary>
        /// Closes the presentation
        /// </summary>
        void Close();

        /// <summary>
        /// The slides that exist in the presentation
        /// </summary>
        List<IPowerPointSlide> Slides { get; }

        /// <summary>
        /// The slides' aspect ratio
        /// </summary>
        float AspectRatio { get; }
    }
}
