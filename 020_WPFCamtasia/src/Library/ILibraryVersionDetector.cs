using System;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interface for checking the version of an external Camtasia Effects Library.
    /// </summary>
    public interface ILibraryVersionDetector
    {
        /// <summary>
        /// Gets the version of an external library at the specified <paramref name="libraryPath"/>.
        /// This does not copy or extract to a temporary folder the library.
        /// </summary>
        /// <param name="libraryPath">An external Camtasia Library path (<example>Path.zip</example>)</param>
        /// <returns>Null if the file can not be found, otherwise the <see cref="Version"/> of the library.</returns>
        Version GetLibraryVersion(string libraryPath);
    }
}
