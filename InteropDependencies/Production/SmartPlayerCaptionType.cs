namespace InteropDependencies.Production
{
    /// <summary>
    /// How the interactive player shows captions.
    /// </summary>
    public enum SmartPlayerCaptionType
    {
        None,
        OverlaidOnVideo,
        PanelBelowVideo,
        ClosedCaptions,
        UnderVideoCaptions,
        BurnedCaptions,
        HardCaption
    }
}
