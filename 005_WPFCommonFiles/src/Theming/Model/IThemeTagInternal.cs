namespace Theming.Model;

/// <summary>
/// Some of the stuff that doesn't need to be exposed by the ITheme API.
/// </summary>
public interface IThemeTagInternal<T> : IThemeTag<T>
{
    // Needed for serialization so that ThemeTags can figure out which resource they're associated with
    string AssociatedResource { get; }
}
