namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Groups of the bridge backgrounds, in the order they are shown; Unknown, for a file the
    /// background map does not name, comes last.
    /// </summary>
    public enum BridgeBackgroundCategory
    {
        Gradients,
        Particles,
        Patterns,
        Textures,
        Unknown
    }
}
