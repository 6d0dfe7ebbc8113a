using System;

namespace WPFCommonFiles.Libzip
{
    /// <summary>
    /// Reads the version that the asset unpacker stored as JSON in the archive.
    /// </summary>
    public interface ILibraryVersionDetector
    {
        /// <summary>
        /// Returns the library version from an archive, which is stored in json in the archive by the asset unpacker.
        /// </summary>
        /// <param name="libraryPath">Path to the library file being examined, with the library file specified as extracted from
        /// an asset info file.</param>
        Version GetLibraryVersion(string libraryPath);
    }
}
