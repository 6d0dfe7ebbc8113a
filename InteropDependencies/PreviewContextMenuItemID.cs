namespace InteropDependencies
{
    /// <summary>
    /// Extra items the engine asks the preview's context menu to show.
    /// </summary>
    public enum PreviewContextMenuItemID
    {
        AddPointItem,
        DeletePointItem,
        ExtendPathItem,
        CenterAnchor,
        RemoveRulerGuide,
        RemoveAllRulerGuides,
        AddMediaPathPoint,
        DeleteMediaPathPoint,
        ExtendMediaPath
    }
}
