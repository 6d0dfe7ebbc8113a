namespace Theming;

/// <summary>
/// Provides the path to a theme.
/// </summary>
public interface IThemePathProvider
{
    /// <summary>
    /// File path to a theme.
    /// </summary>
    string FilePath { get; }
}
