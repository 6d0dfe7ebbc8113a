/*
 * Holds one shared, writable app-context provider, created once when the class is first used.
 */
using ObsaDex.ExtensibilityFramework.Composition;

namespace WPFCommonFiles.Extensibility
{
    public static class CamtasiaContextList
    {
        public static IWritableAppContextProvider Instance { get; } = new AppContextProvider();
    }
}
