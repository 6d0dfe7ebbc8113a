/*
 * Supplies the editor registry key path; RegistryKeyPathProviderWrapper implements it.
 */
namespace EditionConstantsCS;
public interface IRegistryKeyPathProviderWrapper
{
	string EditorRegKeyPath { get; }
}
