/*
 * Contract for handing a finished recording's path to an editor.
 */
namespace CamtasiaRecorder.FileManager
{
	public interface IEditorLauncher
	{
		void LaunchEditor(string filePath);
	}
}
