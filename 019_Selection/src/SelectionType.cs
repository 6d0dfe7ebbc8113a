namespace Selection;
/// <summary>
/// Defines the capabilities of provider implementations.
/// </summary>
public enum SelectionType
{
    /// <summary>
    /// Use a simple full screen selection process.
    /// </summary>
    Fullscreen,

    /// <summary>
    /// Use the region selection process.
    /// </summary>
    Region,
}
