namespace InteropDependencies.CursorPath
{
    /// <summary>
    /// How a recorded cursor path is simplified before it is edited: not at all, by thinning the
    /// existing path, or by replacing it with a new path.
    /// </summary>
    public enum CursorPathSimplificationType
    {
        None,
        ExistingPath,
        NewPath
    }
}
