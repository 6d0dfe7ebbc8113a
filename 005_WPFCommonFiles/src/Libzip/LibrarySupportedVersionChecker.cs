/*
 * Decides whether a library archive meets a minimum version by comparing the detector's reported
 * version against it.
 */
using System;

namespace WPFCommonFiles.Libzip
{
    public class LibrarySupportedVersionChecker : ILibrarySupportedVersionChecker
    {
        private readonly ILibraryVersionDetector _libraryVersionDetector;

        public LibrarySupportedVersionChecker(ILibraryVersionDetector libraryVersionDetector)
        {
            _libraryVersionDetector = libraryVersionDetector
                ?? throw new ArgumentNullException(nameof(libraryVersionDetector));
        }

        public bool IsSupportedVersion(string libraryPath, Version minimumSupportedVersion)
        {
            // Uses System.Version ordering: 2.1 against 2.0 passes, but 2.0 compares below 2.0.0
            // because unset components count as lower, and a reported 0.0 fails any minimum above
            // it.
            return _libraryVersionDetector.GetLibraryVersion(libraryPath) >= minimumSupportedVersion;
        }
    }
}
