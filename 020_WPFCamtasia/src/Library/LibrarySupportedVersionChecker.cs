/*
 * Compares the version detected inside a library file against the version thresholds passed in.
 */
using System;

namespace WPFCamtasia.Library
{
    public class LibrarySupportedVersionChecker: ILibrarySupportedVersionChecker
    {
        private readonly ILibraryVersionDetector _libraryVersionDetector;

        public LibrarySupportedVersionChecker(ILibraryVersionDetector libraryVersionDetector)
        {
            _libraryVersionDetector = libraryVersionDetector ?? throw new ArgumentNullException(nameof(libraryVersionDetector));
        }

        /// <summary>
        /// LibraryVersionDetector reports a missing or unrecognised file as 0.0, so such a file
        /// fails any minimum above 0.0.
        /// </summary>
        public bool IsSupportedVersion(string libraryPath, Version minimumSupportedVersion)
        {
            var libraryVersion = _libraryVersionDetector.GetLibraryVersion(libraryPath);
            return libraryVersion >= minimumSupportedVersion;
        }

        /// <summary>
        /// Returns true only when the detected version equals upgradableLibraryVersion exactly and
        /// is older than latestLibraryVersion. With upgradable 2.1 and latest 3.0, a detected 2.1
        /// gives true, but a detected 2.0 gives false even though it is older.
        /// </summary>
        public bool ShouldUpgradeLibraryToNewerVersion(string libraryPath, Version upgradableLibraryVersion, Version latestLibraryVersion)
        {
            var libraryVersion = _libraryVersionDetector.GetLibraryVersion(libraryPath);
            if (libraryVersion != upgradableLibraryVersion)
                return false;

            var compareLatestVersionValue = libraryVersion.CompareTo(latestLibraryVersion);
            return compareLatestVersionValue < 0;
        }
    }
}
