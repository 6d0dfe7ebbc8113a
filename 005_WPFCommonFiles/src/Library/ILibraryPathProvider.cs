namespace WPFCommonFiles.Library
{
    /// <summary>
    /// Locations of the user library, the export folder and the team library.
    /// </summary>
    public interface ILibraryPathProvider
    {
        /// <summary>
        /// FilePath property returns the filepath to where the user asset library is located.
        /// This will be in the user appdata folder and by default will have some subdirectories
        /// that are empty and will be filled in by assets that the user creates.
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// LibZipExportDirectory is a setting that is available through edit menu settings, and may not exist.
        /// If it doesn't exist, it will default to using the FilePath for exporting libzips, and will be set to
        /// that value after an export for convenience and setup for future exports. If it does have an entry,
        /// it will use that location for exporting.
        /// </summary>
        string LibZipExportDirectory { get; set; }
        
        /// <summary>
        /// Folder holding downloaded team library assets.
        /// </summary>
        string TeamLibraryFileDirectory { get; }
    }
}
