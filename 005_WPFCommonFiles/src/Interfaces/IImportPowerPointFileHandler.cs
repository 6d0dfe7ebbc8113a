namespace WPFCommonFiles.Interfaces {
    /// <summary>
    ///     This interface declares a method that handles PowerPoint files.
    /// </summary>
    public interface IImportPowerPointFileHandler {

        /// <summary>
        ///     Handles the incoming PowerPoint files.
        /// </summary>
        /// <param name="filePaths">An array of absolute file paths.</param>
        void HandleFiles(ref string[] filePaths);
    }
}
