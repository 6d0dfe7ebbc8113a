/*
 * Read-only edition switches, implemented over EditionConstants by EditionConstantsWrapper.
 */
namespace EditionConstantsCS;

public interface IEditionConstantsWrapper
{
	bool EnableCrashReporting { get; }
	bool ShowCompellingOffer { get; }
	bool EnableUpdater { get; }
	bool ShouldUsePassiveLicensing { get; }
}
