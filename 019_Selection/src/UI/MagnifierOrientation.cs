namespace Selection.UI;

/// <summary>
/// Magnifier bitmap orientation.
/// </summary>
public enum MagnifierOrientation
{
    /// <summary>
    /// Orientation takes on the default bitmap orientation (from top to bottom).
    /// </summary>
    TopDown = 0,

    /// <summary>
    /// Orientation is flipped from default.
    /// </summary>
    BottomUp = 1
}
