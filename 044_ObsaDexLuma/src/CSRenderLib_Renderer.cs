namespace ObsaDex.Luma
{
    /// <summary>
    /// Indicates which TrueRender renderer will be used.
    /// </summary>
    public enum CSRenderLib_Renderer : int
    {
        /// <summary>
        /// The default TrueRender renderer.
        /// </summary>
        Unspecified_Renderer = -1,

        /// <summary>
        /// The GDI renderer.
        /// </summary>
        GDI_Renderer = 0,

        /// <summary>
        /// The GL renderer.
        /// </summary>
        GPU_GL_Renderer = 1,

        /// <summary>
        /// The WARP renderer.
        /// </summary>
        WARP_Renderer = 2,
    }
}
