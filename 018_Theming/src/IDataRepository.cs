/*
 * Contract for adding, removing and updating stored theme files by their file info.
 */
namespace Theming
{
    public interface IDataRepository
    {
        void AddNewFile(ThemeFileInfo themeFileInfo);
        void RemoveFile(ThemeFileInfo themeFileInfo);
        void UpdateFile(ThemeFileInfo themeFileInfo);
    }
}
