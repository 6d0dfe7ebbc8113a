namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Where on a timeline item (its edges, its middle) a drag started or is pointing.
    /// </summary>
    public enum DragPosition
    {
        Start,
        Middle,
        End,
        Beginning,
        DragPositionLeft,
        DragPositionRight,
        Inside,
        LEFT,
        Left,
        Neither,
        None,
        RIGHT,
        Right,
        Shift
    }
}
