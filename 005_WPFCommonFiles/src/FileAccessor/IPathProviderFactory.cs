/*
 * Returns a separate IPathProvider for each of six kinds of data: shortcuts, favorites, themes,
 * library, templates and presets.
 */
namespace WPFCommonFiles.FileAccessor {
    public interface IPathProviderFactory {
        IPathProvider GetShortcutPathProvider();
        IPathProvider GetFavoritesPathProvider();
        IPathProvider GetThemePathProvider();
        IPathProvider GetLibraryPathProvider();
        IPathProvider GetTemplatePathProvider();
        IPathProvider GetPresetPathProvider();
    }
}
