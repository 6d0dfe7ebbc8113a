/*
 * Version, naming and product constants; the combined strings are built at compile time from the
 * parts.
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
		/// The four parts are joined by dots in major, minor, maintenance, build order. The two
		/// shorter forms below drop the build part, then the maintenance part.
		/// </summary>
		public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;

		public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;

		public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;

		public const string ProductName = "Camtasia";
		public const string CompanyName = "ObsaDex";
		public const string FullProductName = "ObsaDex " + ProductName;
		public const string FullCompanyName = CompanyName + " Corporation";

		public const string ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;
		public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;

		/// <summary>
		/// Parses the four-part string into a new System.Version on every access.
		/// </summary>
		public static System.Version CurrVersionAsVersion => new System.Version(CurrVersion);
	}
}
