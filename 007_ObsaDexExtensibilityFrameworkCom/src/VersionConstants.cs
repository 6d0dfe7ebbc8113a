/*
 * Defines year and version strings as compile-time constants for this assembly.
 */
namespace ObsaDex.ExtensibilityFramework.Composition
{
    internal static class VersionConstants
    {
        public const string CurrYear = "2019";
        public const string CurrVersion = "2.2.0.0";
    }
}
