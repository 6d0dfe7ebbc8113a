using System;
using System.Diagnostics.CodeAnalysis;

namespace CurrentVersion
{
    [ExcludeFromCodeCoverage]
    static class VersionConstants
    {
        public const string CurrYear = "2020";
        public const string UICurrentMajor = "2020";
        public const string CurrMajor = "20";
        public const string CurrMinor = "0";
        public const string CurrMaint = "3";
        public const string CurrBuildNum = "22309";

        public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;
        /// <summary>
        /// Builds a new Version on every access by parsing CurrVersion; the parse throws if that
        /// string is not a valid version.
        /// </summary>
        public static Version CurrVersionAsVersion => new Version(CurrVersion);
        public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;
        public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;

        public const string ProductName = "Camtasia";
        public const string CompanyName = "ObsaDex";
        public const string FullProductName = "ObsaDex Camtasia";
        public const string FullCompanyName = "ObsaDex Corporation";
        /// <summary>
        /// Product name, a space, then the UI major string.
        /// </summary>
        public const string ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;
        public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;
    }
}
