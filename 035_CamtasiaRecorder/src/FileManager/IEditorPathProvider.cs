/*
 * Contract that resolves the editor executable from a caller-supplied registry root.
 */
using EditionConstantsCS;

namespace CamtasiaRecorder.FileManager
{
	public interface IEditorPathProvider
	{
		string EditorExePath(IRegistryKey registryKey);
	}
}
