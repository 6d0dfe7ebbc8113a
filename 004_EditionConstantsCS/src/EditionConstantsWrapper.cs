/*
 * Exposes four EditionConstants switches through IEditionConstantsWrapper, so code depending on
 * the interface can receive other implementations.
 */
namespace EditionConstantsCS;

public class EditionConstantsWrapper : IEditionConstantsWrapper
{
	public bool EnableCrashReporting => EditionConstants.EnableCrashReporting;

	public bool ShowCompellingOffer => EditionConstants.ShowCompellingOffer;

	public bool EnableUpdater => EditionConstants.EnableUpdater;

	public bool ShouldUsePassiveLicensing => EditionConstants.UsePassiveLicensing;
}
