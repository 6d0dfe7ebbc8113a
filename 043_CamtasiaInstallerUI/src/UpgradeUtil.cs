/*
 * Compares a detected product version with this package's version and pads version strings to four
 * dot-separated parts.
 */
using System;
using System.Text;
using System.Linq;
using NeverTranslateNS;

namespace CamtasiaInstallerUI
{
    public static class UpgradeUtil
    {
        public static bool IsSilentRelease(Version detectedVersion, Version thisVersion)
        {
            return
                thisVersion.Major == detectedVersion.Major
                && thisVersion.Minor == detectedVersion.Minor
                && thisVersion.Build == detectedVersion.Build
                && thisVersion.Revision != detectedVersion.Revision;
        }

        public static bool IsDowngrade(Version detectedVersion, Version thisVersion)    
        {
            // Strictly lower only; equal versions are not a downgrade.
            return thisVersion < detectedVersion;
        }

        public static string NormalizeVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                version = NeverTranslateClass.NeverTranslate("0");
            }

            var parts = version.Split('.').ToList();
            int partCount = parts.Count <= 4 ? parts.Count : 4;

            var complete = new StringBuilder();
            for (int i = 0; i < partCount; i++)
            {
                complete.Append(i == 0 ? parts[0] : NeverTranslateClass.NeverTranslate(".") + parts[i]);
            }

            // With more than four parts the bound is negative, so no padding is added.
            for (int i = 0; i < (4 - parts.Count); i++)
            {
                complete.Append(NeverTranslateClass.NeverTranslate(".0"));
            }

            return complete.ToString();
        }
    }
}
