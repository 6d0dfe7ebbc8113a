namespace InteropDependencies
{
    /// <summary>
    /// How media on the timeline is replaced by other media: ripple the timeline, keep the start or the
    /// end, or change the clip speed to fit.
    /// </summary>
    public enum ReplaceMediaOptions
    {
        RippleReplace,
        ReplaceFromStart,
        ReplaceFromEnd,
        ReplaceWithClipSpeed
    }
}
