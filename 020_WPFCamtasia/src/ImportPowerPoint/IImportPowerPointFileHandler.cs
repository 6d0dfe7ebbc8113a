namespace WPFCamtasia.ImportPowerPoint
{
    /// <summary>
    /// Files that are handled are removed from the array, so whatever is left after the call is for
    /// other handlers.
    /// </summary>
    public interface IImportPowerPointFileHandler
    {
        /// <summary>
        /// Loops through passed in filePaths, importing recognized files from file extension, and removing
        /// filePaths from the passed in array for each file handled.
        /// </summary>
        /// <param name="filePaths">Array of absolute file paths to process.</param>
        /// <remarks>
        /// This collection should be the same input every time, given the same state of the editing timeline and library.
        /// </remarks>
        void HandleFiles(ref string[] filePaths);
    }
}
