namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    /// <summary>
    /// Top of hierarchy to control a PowerPoint application 
    /// </summary>
    public interface IPowerPointApplication
    {
        /// <summary>
        /// Returns a wrapper whose slides are already listed; the caller should Close it when done.
        /// </summary>
        IPowerPointPresentation OpenPresentation(string filePath);
    }
}
