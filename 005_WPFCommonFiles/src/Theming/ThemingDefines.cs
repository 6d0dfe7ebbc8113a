namespace Theming
{
    /// <summary>
    /// Static defines for the Theming project.
    /// </summary>
    public static class ThemingDefines
    {
        /// <summary>
        /// Current name of Theming project.
        /// </summary>
        public const string ThemingName = "Theming-Release";
    }
}
