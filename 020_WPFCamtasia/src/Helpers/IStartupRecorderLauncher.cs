/*
 * Contract to launch a recorder from a path, returning a bool.
 */
namespace WPFCamtasia.Helpers
{
	public interface IStartupRecorderLauncher
	{
		bool LaunchRecorder(string recorderPath);
	}
}
