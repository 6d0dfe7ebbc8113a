namespace Selection.UI;

/// <summary>
/// Direct3D 9 surface format, as the native D3DFORMAT (a 32-bit value).
/// </summary>
public enum D3DFORMAT : uint
{
    /// <summary>
    /// The format is unknown.
    /// </summary>
    D3DFMT_UNKNOWN = 0,
}
