namespace InteropDependencies.Media
{
    /// <summary>
    /// Where a drag onto the timeline or the canvas started; it tells the drop target how to read the
    /// drag data.
    /// </summary>
    public enum DragSource
    {
        MediaBin,
        Library,
        AssetLibrary,
        AssetBin,
        AssetPanel,
        AssetService,
        AssetServiceBin,
        TeamAsset,
        TeamLibrary,
        Callout,
        CalloutMediaBin,
        Canned,
        CannedActionBin,
        Effect,
        Effects,
        CaptionEffect,
        DynamicCaption,
        TransitionFromResList,
        DragSource_TransitionsPanel
    }
}
