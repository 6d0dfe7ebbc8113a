/*
 * Holds fixed version and naming strings as compile-time constants, and builds a System.Version
 * from the full dotted version string each time it is read.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CurrentVersion
{
    [ExcludeFromCodeCoverage]
    internal static class VersionConstants
    {
        public const string CurrYear = "2020";
        public const string UICurrentMajor = "2020";
        public const string CurrMajor = "20";
        public const string CurrMinor = "0";
        public const string CurrMaint = "3";
        public const string CurrBuildNum = "22309";
        /// <summary>
        /// Must stay the dotted join of CurrMajor, CurrMinor, CurrMaint and CurrBuildNum, because
        /// CurrVersionAsVersion parses it; the two shorter forms below drop the build part, then
        /// also the maintenance part.
        /// </summary>
        public const string CurrVersion = "20.0.3.22309";
        public const string CurrVersionNoBuild = "20.0.3";
        public const string CurrVersionNumber = "20.0";
        public const string ProductName = "Camtasia";
        public const string CompanyName = "ObsaDex";
        public const string FullProductName = "ObsaDex Camtasia";
        public const string FullCompanyName = "ObsaDex Corporation";
        public const string ProductNameWithUIMajorVersion = "Camtasia 2020";
        public const string FullProductNameWithUIMajorVersion = "ObsaDex Camtasia 2020";
        /// <summary>
        /// Builds a new Version on every access, so a string that is not two to four dotted
        /// integers would throw here rather than at startup.
        /// </summary>
        public static Version CurrVersionAsVersion => new Version(CurrVersion);
    }
}
