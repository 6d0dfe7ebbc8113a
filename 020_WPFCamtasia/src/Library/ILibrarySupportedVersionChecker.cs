using System;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Provides the basic operations for checking if the current library version is at least
    /// equal to the suppoted minimum version and determines if the library is capable of being upgraded.
    /// SRP: It's used to provide utility based library version checks.
    /// </summary>
    public interface ILibrarySupportedVersionChecker
    {
        /// <summary>
        /// Checks to see if a given library path is supported and not too old from the minimumSupportedVersion given.
        /// </summary>
        /// <param name="libraryPath">The external library path.</param>
        /// <param name="minimumSupportedVersion">The minimum supported version of the library.</param>
        /// <returns>True iff library is supported ie not too old.</returns>
        bool IsSupportedVersion(string libraryPath, Version minimumSupportedVersion);
        
        /// <summary>
        /// Checks to see if a given library path is upgradable and needs to be upgraded based on the libraryVersion
        /// coming from the <paramref name="libraryPath" /> and the <paramref name="upgradableLibraryVersion" />.
        /// </summary>
        /// <param name="libraryPath">The file path to an external library.</param>
        /// <param name="upgradableLibraryVersion">A minimum version that must be upgraded from.</param>
        /// <param name="latestLibraryVersion">The latest version of the external library. This is considererd the current machine (local) library version.</param>
        /// <returns>True iff the library version coming from an uncompressed external library .zip file is
        /// between the upgradeableLibraryVersion and the libraryVersion from the local files on this machine.</returns>
        bool ShouldUpgradeLibraryToNewerVersion(string libraryPath, Version upgradableLibraryVersion, Version latestLibraryVersion);
    }
}
