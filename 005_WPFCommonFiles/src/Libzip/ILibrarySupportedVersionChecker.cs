using System;

namespace WPFCommonFiles.Libzip
{
    /// <summary>
    /// Compares a library's version with the minimum supported version.
    /// </summary>
    public interface ILibrarySupportedVersionChecker
    {
        /// <summary>
        /// Determines whether or not the supplied version constitutes a supported version for the
        /// given library, based on the minimum supported version provided by the underlying parser.
        /// </summary>
        /// <param name="libraryPath">The path to the library being checked.</param>
        /// <param name="minimumSupportedVersion">The minimum supported version of a library that we required.</param>
        /// <returns>Returns true if the version is supported, false otherwise.</returns>
        bool IsSupportedVersion(string libraryPath, Version minimumSupportedVersion);
    }
}
