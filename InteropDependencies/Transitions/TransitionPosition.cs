namespace InteropDependencies.Transitions
{
    /// <summary>
    /// Where a transition sits or is dropped relative to a clip.
    /// </summary>
    public enum TransitionPosition
    {
        End,
        After,
        AtBeginning,
        AtBeginningEnd,
        AtEnd,
        Before,
        Center,
        Left,
        OnTop,
        Right
    }
}
