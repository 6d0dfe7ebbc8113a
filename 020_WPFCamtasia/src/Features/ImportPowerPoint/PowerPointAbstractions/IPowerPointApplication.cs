namespace WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions
{
    /**
     * <summary>Represents the power point application (used to interface with Microsoft's power point application.</summary>
     */
    public interface IPowerPointApplication
    {
        /**
         * <summary>Opens a power point presentation.</summary>
         * <param name="filePath">The file path to the presentation.</param>
         * <returns>A power point presentation wrapper pertaining to the path.</returns>
         */
        IPowerPointPresentation OpenPresentation(string filePath);
    }
}
