/*
 * Holds version and naming constants as compile-time strings, plus a parsed Version built from the
 * full dotted version string.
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
        /// This is a literal, not built from the major, minor, maintenance and build parts, so
        /// editing one part does not update it.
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
        /// A new Version is parsed from CurrVersion on each access; the Version constructor throws
        /// if the string is not a valid dotted version.
        /// </summary>
        public static Version CurrVersionAsVersion => new Version(CurrVersion);
    }
}
