namespace InteropDependencies.Render
{
    /// <summary>
    /// The state of the engine's rendering into the WPF canvas.
    /// </summary>
    public enum WPFRenderingState
    {
        Ready
    }
}
