/*
 * Builds version strings at compile time by joining the major, minor, maintenance and build parts,
 * so editing one part updates every derived form.
 */
namespace WPFElementsRes.CurrentVersion
{
    public static class VersionConstants
    {
        public const string CurrYear = "2016";
        public const string CurrMajor = "9";
        public const string CurrMinor = "0";
        public const string CurrMaint = "0";
        public const string CurrBuildNum = "1306";
        /// <summary>
        /// With the shown parts this gives "9.0.0.1306".
        /// </summary>
        public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;
        public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;
        /// <summary>
        /// Gives "9.0".
        /// </summary>
        public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;
        public const string ProductName = "Camtasia";
        public const string ProductNameWithMajorVersion = ProductName + " " + CurrMajor;
    }
}
