namespace InteropDependencies.Production
{
    /// <summary>
    /// How the interactive player shows captions.
    /// </summary>
    public enum SmartPlayerCaptionType
    {
        ClosedCaptions,
        UnderVideoCaptions,
        BurnedCaptions
    }
}
