namespace InteropDependencies
{
    /// <summary>
    /// The ways a media dropped on the preview can replace the media under it.
    /// </summary>
    public enum PreviewReplaceOption
    {
        RippleReplace,
        Replace,
        ReplaceFromStart,
        ReplaceFromEnd,
        ReplaceWithClipSpeed
    }
}
