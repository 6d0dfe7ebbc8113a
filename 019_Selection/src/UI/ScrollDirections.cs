using CodeGeneration;

namespace Selection.UI;

/// <summary>
/// Defines the window scroll directions.
/// </summary>
[Flags]
[GenerateInteropDataObject]
public enum ScrollDirections
{
    /// <summary>
    /// No scroll directions.
    /// </summary>
    None = 0,

    /// <summary>
    /// Vertical scroll direction.
    /// </summary>
    Vertical = 1,

    /// <summary>
    /// Horizontal scroll direction.
    /// </summary>
    Horizontal = 2,

    /// <summary>
    /// Both vertical and horizontal scroll directions.
    /// </summary>
    Both = Vertical | Horizontal
}
