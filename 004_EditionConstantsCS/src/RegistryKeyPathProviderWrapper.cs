/*
 * Forwards the static editor key path through IRegistryKeyPathProviderWrapper so callers can
 * depend on the interface.
 */
namespace EditionConstantsCS;

public class RegistryKeyPathProviderWrapper : IRegistryKeyPathProviderWrapper
{
	public string EditorRegKeyPath => RegistryKeyPathProvider.EditorRegKeyPath;
}
