namespace CurrentVersion
{
    /// <summary>
    /// Holds product version information, such as major, minor and maintenance release numbers, and build number.
    /// </summary>
    internal static class VersionConstants
    {
        /// <summary>
        /// CurrMajor holds the major version number of the current build.
        /// </summary>
        public const string CurrMajor = "100";

        /// <summary>
        /// CurrMinor holds the minor version number of the current build.
        /// </summary>
        public const string CurrMinor = "0";

        /// <summary>
        /// CurrMaint holds the maintenance release number of the current build.
        /// </summary>
        public const string CurrMaint = "0";

        /// <summary>
        /// CurrBuildNum holds the build number of the current build.
        /// </summary>
        public const string CurrBuildNum = "31722";

        /// <summary>
        /// Use PrereleaseSuffix to append a suffix to the version when building a prerelease version.
        /// </summary>
        public const string PrereleaseSuffix = "";

        /// <summary>
        /// Full version number of the current build.
        /// </summary>
        public const string CurrVersion = CurrMajor + "." +
                                    CurrMinor + "." +
                                    CurrMaint + "." +
                                    CurrBuildNum;

        /// <summary>
        /// Version number used for prerelease versions of the software.
        /// </summary>
        public const string CurrVersionNumberPrerelease = CurrVersion + PrereleaseSuffix;

        /// <summary>
        /// Used in error messages and other places to refer to this product.
        /// </summary>
        public const string ProductName = "Camtasia";

        /// <summary>
        /// The company name to display in product up-to-date info, title bar, etc.
        /// </summary>
        public const string FullCompanyName = "ObsaDex Corporation";
    }
}
