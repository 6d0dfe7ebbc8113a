namespace InteropDependencies
{
    /// <summary>
    /// The editing mode the engine's canvas is in.
    /// </summary>
    public enum CanvasEditingMode
    {
        Default,
        Crop,
        Pan,
        CornerPin
    }
}
