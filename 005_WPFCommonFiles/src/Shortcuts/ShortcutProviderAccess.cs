/*
 * Static slot that gives the whole app access to one shortcut provider, which stays null until
 * something assigns it.
 */
namespace WPFCommonFiles.Shortcuts
{
    public static class ShortcutProviderAccess
    {
        public static IShortcutProvider ShortcutProvider { get; set; }
    }
}
