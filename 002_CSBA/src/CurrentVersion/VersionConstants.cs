/*
 * Builds the product's version strings by joining the separate major, minor, maintenance and
 * build-number constants at compile time. It also exposes the full string parsed as a
 * System.Version, plus fixed product and company names.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CurrentVersion
{
    /// <summary>
    /// Holds the constant strings used in generating the version number and its text for both in the program and throughout
    /// installing program.  THIS IS A HUB FILE
    /// </summary>
    [ExcludeFromCodeCoverage]
    static class VersionConstants
    {
        public const string CurrYear = "2020";

        public const string CurrMajor = "19";
        public const string CurrMinor = "0";
        public const string CurrMaint = "10";
        public const string CurrBuildNum = "17662";


        /// <summary>
        /// Kept apart from CurrMajor ("19") and not derived from it, so the two are changed
        /// independently.
        /// </summary>
        public const string UICurrentMajor = "2019";

        public static System.Version CurrVersionAsVersion
        {
            // A new Version is parsed on every read; with the current constants it has four parts,
            // 19.0.10.17662.
            get { return new System.Version(CurrVersion); }
        }

        /// <summary>
        /// "19" + "." + "0" + "." + "10" + "." + "17662" gives "19.0.10.17662".
        /// </summary>
        public const string CurrVersion = VersionConstants.CurrMajor + "." +
                                     VersionConstants.CurrMinor + "." +
                                     VersionConstants.CurrMaint + "." +
                                     VersionConstants.CurrBuildNum;
        /// <summary>
        /// The build number is dropped: "19.0.10".
        /// </summary>
        public const string CurrVersionNoBuild = VersionConstants.CurrMajor + "." +
                                     VersionConstants.CurrMinor + "." +
                                     VersionConstants.CurrMaint;
        /// <summary>
        /// Only major and minor are kept: "19.0".
        /// </summary>
        public const string CurrVersionNumber = VersionConstants.CurrMajor + "." +
                                    VersionConstants.CurrMinor;

        public const string ProductName = "Camtasia";
        public const string CompanyName = "ObsaDex";

        public const string FullProductName = "ObsaDex Camtasia";
        public const string FullCompanyName = "ObsaDex Corporation";
        /// <summary>
        /// These literals repeat "2019" instead of using UICurrentMajor, so they do not follow a
        /// change to that constant.
        /// </summary>
        public const string ProductNameWithUIMajorVersion = "Camtasia 2019";
        public const string FullProductNameWithUIMajorVersion = "ObsaDex Camtasia 2019";


    }
}
