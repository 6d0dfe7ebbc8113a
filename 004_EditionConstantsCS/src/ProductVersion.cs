/*
 * Version parts as strings; joined with dots they equal VersionConstants.CurrVersion.
 */
namespace EditionConstantsCS;
public static class ProductVersion
{
	public const string CurrMajor = "27";
	public const string CurrMinor = "0";
	public const string CurrMaint = "1";
	public const string CurrBuildNum = "22033";
}
