using System;
using System.Diagnostics.CodeAnalysis;

namespace EditionConstantsCS;

/// <summary>
/// This class is used to hold the version number constants used by the application.
/// </summary>
[ExcludeFromCodeCoverage]
public static class VersionConstants
{
	/// <summary>
	/// Keep these version strings in step with each other and with ProductVersion.
	/// </summary>
	public const string CurrVersion = "27.0.1.22033";
	public const string CurrVersionNoBuild = "27.0.1";
	public const string CurrVersionNumber = "27.0";
	public const string CurrentMajorYear = "2027";
	public const string CompanyName = "ObsaDex";
	public const string FullCompanyName = "ObsaDex Corporation";


	/// <summary>
	/// Parses a new instance on each access; CurrVersion must stay in dotted numeric form or this
	/// throws.
	/// </summary>
	public static Version CurrVersionAsVersion => new Version(CurrVersion);
}
