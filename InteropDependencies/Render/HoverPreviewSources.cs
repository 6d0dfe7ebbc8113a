namespace InteropDependencies.Render
{
    /// <summary>
    /// Where the media of a hover preview comes from.
    /// </summary>
    public enum HoverPreviewSources
    {
        Unknown = -1,
        None
    }
}
