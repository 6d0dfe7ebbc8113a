/*
 * Builds version and product-name strings entirely at compile time by joining smaller constants,
 * and exposes one property that parses the four-part version into a System.Version object.
 */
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
        /// Joins the major, minor, maintenance and build parts with dots, giving the four-part form
        /// that System.Version parses.
        /// </summary>
        public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;

        public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;

        public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;

        public const string ProductName = "Camtasia";

        public const string CompanyName = "ObsaDex";

        public const string FullProductName = CompanyName + " " + ProductName;

        public const string FullCompanyName = CompanyName + " Corporation";

        public const string ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;

        public const string FullProductNameWithUIMajorVersion = CompanyName + " " + ProductName + " " + UICurrentMajor;

        /// <summary>
        /// Creates a new Version on each access; parsing succeeds because every part of CurrVersion
        /// is numeric.
        /// </summary>
        public static System.Version CurrVersionAsVersion => new System.Version(CurrVersion);
    }
}
