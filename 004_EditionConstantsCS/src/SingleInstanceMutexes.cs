/*
 * Name of the mutex used for the add-in's single-instance check.
 */
namespace EditionConstantsCS;

public static class SingleInstanceMutexes
{
	public const string PPTADDIN_INSTANCE_GUID = @"PPTADDIN_MUTEX_77A4DE04-C665-44BE-96EF-B210524DDAD4";
}
