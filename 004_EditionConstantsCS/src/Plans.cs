/*
 * Plan names, kept as compile-time string constants shared across callers.
 */
namespace EditionConstantsCS;

public static class Plans
{
	public const string Free = "Free";
	public const string Starter = "Starter";
}
