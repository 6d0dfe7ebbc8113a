namespace WPFCamtasia.Library
{
    /// <summary>
    /// Checks library files for paths that would resolve outside the library folder.
    /// </summary>
    public interface ILibraryStartupChecker
    {
        /// <summary>
        /// Called by WPFEditorWindow to run a check of library files to ensure that they do not contain any zip slip or other invalid file path vulnerabilities
        /// </summary>
        void CheckLibraryFilesForZipSlip();
    }
}
