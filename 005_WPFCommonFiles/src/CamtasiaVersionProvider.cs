/*
 * Builds fixed three-part versions by parsing constant strings, for both version interfaces. The
 * asset compatibility version delegates to the Windows supported version, so editing one changes
 * both.
 */
using System;

namespace WPFCommonFiles
{
    public class CamtasiaVersionProvider : ICamtasiaVersionProvider, Versioning.ICamtasiaVersionProvider
    {
        public Version GetFullVersion()
        {
            var majorVersion = int.Parse("2022");
            var minorVersion = int.Parse("1");
            var patchVersion = int.Parse("1");

            // Yields 2022.1.1, and the three-argument Version constructor leaves Revision at -1.
            return new Version(majorVersion, minorVersion, patchVersion);
        }

        public Version GetWindowsSupportedVersion()
        {
            var majorVersion = int.Parse("22");
            var minorVersion = int.Parse("1");
            var patchVersion = int.Parse("1");

            // Yields 22.1.1, which GetAssetCompatibilityVersion also returns.
            return new Version(majorVersion, minorVersion, patchVersion);
        }

        /// <summary>
        /// The version that downloaded assets are checked against: the Windows supported version.
        /// </summary>
        public Version GetAssetCompatibilityVersion() => GetWindowsSupportedVersion();
    }
}
