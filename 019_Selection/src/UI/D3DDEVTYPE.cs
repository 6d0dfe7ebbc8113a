namespace Selection.UI;

/// <summary>
/// Direct3D 9 device type.
/// </summary>
[Flags]
public enum D3DDEVTYPE
{
    /// <summary>
    /// Hardware rasterization.
    /// </summary>
    D3DDEVTYPE_HAL = 1,
    /// <summary>
    /// Reference rasterization.
    /// </summary>
    D3DDEVTYPE_REF = 2,
    /// <summary>
    /// Software rasterization.
    /// </summary>
    D3DDEVTYPE_SW = 3,
    /// <summary>
    /// The nulliref device is a reference rasterizer that doesn't render anything.
    /// It is useful for debugging and when you don't care about rendering.
    /// </summary>
    D3DDEVTYPE_NULLREF = 4,
}
