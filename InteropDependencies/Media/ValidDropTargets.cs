namespace InteropDependencies.Media
{
    /// <summary>
    /// Targets that accept a drop, as flags passed to the engine when a drag starts.
    /// </summary>
    public enum ValidDropTargets
    {
        StoryBoard = 1
    }
}
