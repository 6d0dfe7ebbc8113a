namespace InteropDependencies.Production
{
    /// <summary>
    /// Which picture the interactive player shows before the video starts.
    /// </summary>
    public enum SmartPlayerStartThumbnailOption
    {
        Auto,
        Custom
    }
}
