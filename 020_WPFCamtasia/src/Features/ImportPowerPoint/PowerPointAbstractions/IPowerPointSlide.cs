namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    /// <summary>
    /// Represents a PowerPoint slide
    /// </summary>
    public interface IPowerPointSlide
    {
        /// <summary>
        /// The slide's title
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The slide's number in the order of the presentation
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Exports a slide to the provided file name as a given type, with a max-width and max-height
        /// </summary>
        /// <param name="fileName">The filename of the file being exported</param>
        /// <param name="filterName">The type exporting is to be exported as</param>
        /// <param name="scaleWidth">The width the image should be</param>
        /// <param name="scaleHeight">The height the image should be</param>
        void Export(string fileName, string filterName, int scaleWidth, int scaleHeight);
    }
}
