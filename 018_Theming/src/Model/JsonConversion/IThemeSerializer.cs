/*
 * Converts a theme to a string and back.
 */
namespace Theming.Model.JsonConversion
{
    public interface IThemeSerializer
    {
        string SerializeTheme(ITheme theme);

        ITheme DeserializeTheme(string serializedTheme);
    }
}
