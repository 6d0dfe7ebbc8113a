/*
 * Contract for starting Snagit and checking whether it is installed.
 */
namespace WPFCommonFiles.CamtasiaHome
{
	public interface ISnagitLauncher
	{
		void LaunchSnagit();
		bool IsSnagitInstalled();
	}
}
