namespace Selection.UI;

/// <summary>
/// Retrieves the display mode's spatial resolution,
/// color resolution, refresh frequency, and format.
/// </summary>
public struct D3DDISPLAYMODE
{
    /// <summary>
    /// Screen width in pixels.
    /// </summary>
    public UInt32 Width;

    /// <summary>
    /// Screen height in pixels.
    /// </summary>
    public UInt32 Height;

    /// <summary>
    /// Refresh rate.
    /// </summary>
    public UInt32 RefreshRate;

    /// <summary>
    /// Display mode format including color depth.
    /// </summary>
    public D3DFORMAT Format;
}
