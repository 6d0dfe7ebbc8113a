/*
 * Defines a parameterless callback type and a static method that takes such a callback plus a
 * registry key.
 */
namespace EditionConstantsCS
{
  public delegate void FirstRunLauncherDelegate();

  public static class FirstRunWebPageLauncher
  {
    public static void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper)
    {
    }
  }
}
