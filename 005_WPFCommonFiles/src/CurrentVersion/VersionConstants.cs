using System;
using System.Diagnostics.CodeAnalysis;

namespace CurrentVersion
{
	///<summary>
	/// This class is used to store versioning constants for this Camtasia Version
	/// You can use these constants rather than hard-coding the strings.  When it comes
	/// time to create a new version, you only have to change them here, and every place
	/// they are used will be updated.
	///</summary>
	[ExcludeFromCodeCoverage]
	static class VersionConstants
	{
		// Current year: 2019, 2020, etc.
		public const String CurrYear = "2020";

		// Major Version for GUI: 2019, 2020, etc.
		public const String UICurrentMajor = "2020";

		// Major Version: 9, 10 etc.
		public const String CurrMajor = "20";

		// Minor Version: 0, 5, 10 etc.
		public const String CurrMinor = "0";

		// Version as Version object.
		public static System.Version CurrVersionAsVersion { get { return new System.Version(CurrVersion); } }

		// Maintenance version
		public const String CurrMaint = "3";

		// The build number in arbitrary 5 digit format.
		public const String CurrBuildNum = "22309";

		// Current Version where:
		//    *Major: Increments for significant releases, can mean new versions of files, breaking changes etc.
		//    *Minor: Increments for minor releases, normally a major version with bugfixes.
		//    *Maintenance: Increments for maintenance releases of the version.
		//    *BuildNum: This is a number assigned to the build.  The number is normally unique for
		//               a given release.
		public const String CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;

		// CurrVersion without the BuildNum
		public const String CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;

		// Just Major and Minor version numbers
		public const String CurrVersionNumber = CurrMajor + "." + CurrMinor;

		// This should always be "Camtasia"
		public const String ProductName = "Camtasia";

		// The company name
		public const String CompanyName = "ObsaDex";

		// These constants are for full product names
		public const String FullProductName = CompanyName + " " + ProductName;
		/// <summary>
		/// Concatenated constant: "ObsaDex Corporation".
		/// </summary>
		public const String FullCompanyName = CompanyName + " Corporation";

		// This is used when we want to display the GUI style major version, not the internal major version.
		public const String ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;

		// This is used when we want to display the GUI style major version, not the internal major version.
		public const String FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;
	}
}
