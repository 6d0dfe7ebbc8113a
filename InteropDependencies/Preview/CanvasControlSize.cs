namespace InteropDependencies.Preview
{
    /// <summary>
    /// The size of the controls drawn on the canvas (handles, path points), as the native config
    /// stores it. The k-prefixed names are the engine's names for the same values.
    /// </summary>
    public enum CanvasControlSize
    {
        Small = 0,
        Medium = 1,
        Large = 2,
        XLarge = 3,
        kCanvasControl_Medium = Medium,
        kCanvasControl_Large = Large,
        kCanvasControl_XLarge = XLarge
    }
}
