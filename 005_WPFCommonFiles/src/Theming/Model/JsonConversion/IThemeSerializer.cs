namespace Theming.Model.JsonConversion;

using Model;

/// <summary>
/// Serializes and deserializes themes.
/// </summary>
public interface IThemeSerializer
{
    /// <summary>
    /// Serialize the given theme.
    /// </summary>
    /// <param name="theme">Theme to serialize.</param>
    /// <returns>The serialized theme.</returns>
    string SerializeTheme(ITheme theme);

    /// <summary>
    /// Deserializes a theme from the given string.
    /// </summary>
    /// <param name="serializedTheme">Serialized theme representation.</param>
    /// <returns>Deserialized theme, or <c>null</c> if unable to deserialize the theme for some reason.</returns>
    ITheme DeserializeTheme(string serializedTheme);
}
