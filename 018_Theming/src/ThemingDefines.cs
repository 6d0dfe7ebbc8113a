/*
 * Holds the fixed theming name string.
 */
namespace Theming
{
    public static class ThemingDefines
    {
        public const string ThemingName = "Theming-Release";
    }
}
