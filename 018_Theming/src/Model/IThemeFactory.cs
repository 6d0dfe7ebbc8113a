/*
 * Creates themes that are named, default (given a media folder), random or empty.
 */
namespace Theming.Model
{
    public interface IThemeFactory
    {
        ITheme CreateTheme(string name);
        ITheme CreateDefaultTheme(string mediaFolderForTheming);
        ITheme CreateRandomTheme(string name);
        ITheme CreateEmptyTheme();
    }
}
