/*
 * Exposes two public compile-time string constants: a version string and a year.
 */
namespace ObsaDex.ExtensibilityFramework
{
    public static class VersionConstants
    {
        /// <summary>
        /// Being const, these values are embedded into referencing assemblies when they compile.
        /// </summary>
        public const string CurrVersion = "5.0.0.18134";
        public const string CurrYear = "2024";
    }
}
