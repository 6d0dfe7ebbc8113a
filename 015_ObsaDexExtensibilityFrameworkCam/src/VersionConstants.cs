/*
 * Holds a year and a version number as compile-time string constants, visible only inside this
 * assembly.
 */
namespace ObsaDex.ExtensibilityFramework.Camtasia
{
  internal static class VersionConstants
    {
    public const string CurrYear = "2019";
    public const string CurrVersion = "12.2.0.0";
  }
}
