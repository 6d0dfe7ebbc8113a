/*
 * Declares a parameterless callback type and a launcher contract that takes that callback and a
 * registry key wrapper, with one implementing class.
 */
namespace EditionConstantsCS
{
	public delegate void FirstRunLauncherDelegate();

	public interface IFirstRunWebPageLauncher
	{
		void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper);
	}

	public class FirstRunWebPageLauncher : IFirstRunWebPageLauncher
	{
		public void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper)
		{
		}
	}
}
