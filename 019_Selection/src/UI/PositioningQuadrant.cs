namespace Selection.UI;

/// <summary>
/// Identifies which quadrant of the screen a marquee is in.
/// </summary>
internal enum PositioningQuadrant
{
    /// <summary>Default invalid quadrant (NoQ)</summary>
    NoQuadrant,

    /// <summary>Top left quadrant (NW)</summary>
    TopLeft,

    /// <summary>Top right quadrant (NE)</summary>
    TopRight,

    /// <summary>Bottom left quadrant (SW)</summary>
    BottomLeft,

    /// <summary>Bottom right quadrant (SE)</summary>
    BottomRight,
}
