namespace InteropDependencies.CursorPath
{
    /// <summary>
    /// The shape of the cursor path between two points.
    /// </summary>
    public enum CursorPathLineType
    {
        Straight,
        Curved
    }
}
