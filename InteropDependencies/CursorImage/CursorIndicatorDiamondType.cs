namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// How the diamond of a cursor image keyframe is drawn on the timeline.
    /// </summary>
    public enum CursorIndicatorDiamondType
    {
        ExpandDiamond,
        MatchedImageReplacement,
        ToggleEnabled,
        ToggleRemoveBlackHole,
        NotBeingUsedByCurrentKeyframe
    }
}
