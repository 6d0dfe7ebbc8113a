/*
 * Supplies the single file path used for theme storage.
 */
namespace Theming
{
    public interface IThemePathProvider
    {
        string FilePath { get; }
    }
}
