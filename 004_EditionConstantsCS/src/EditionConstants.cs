/*
 * Holds fixed edition settings: the edition type, which picks a template in
 * EditionConstantsTemplateSelector, and feature switches exposed through EditionConstantsWrapper.
 */
namespace EditionConstantsCS;

public static class EditionConstants
{
	public static string AuthenticationProtocolScheme => "camtasiaauth";

	public static readonly EditionType EditionId = EditionType.Retail;

	public static readonly string EditionName = "Normal";
	public static readonly bool EnableAllFeatures = false;
	public static readonly bool EnableCrashReporting = true;
	public static readonly bool EnableHomeAccountTab = true;
	public static readonly bool UsePassiveLicensing = false;

	public static readonly bool IsPPTAddinAvailable = true;

	public static readonly bool ShowCompellingOffer = true;

	public static readonly bool EnableUpdater = true;
}
