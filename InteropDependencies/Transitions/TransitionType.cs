namespace InteropDependencies.Transitions
{
    /// <summary>
    /// How a transition on the timeline came to be (a real one from a file or plug-in, a generated fade,
    /// or the ghost shown while dragging).
    /// </summary>
    public enum TransitionType
    {
        Fade,
        Fixed,
        Generated,
        Ghost,
        Plugin
    }
}
