namespace ObsaDex.Luma;

/// <summary>
/// Renderer choices with explicit values; Unspecified is -1 and Default equals OpenGL.
/// </summary>
public enum RendererBackEnd
{
    Unspecified = -1,
    REMOVED_GDI = 0,
    OpenGL = 1,
    WARP = 2,
    WebGPU = 3,
    WebGPU_WARP = 4,
    Default = OpenGL
}
