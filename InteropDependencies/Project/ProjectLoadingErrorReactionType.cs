namespace InteropDependencies.Project
{
    /// <summary>
    /// How the user or the loader ended a project load that hit an error.
    /// </summary>
    public enum ProjectLoadingErrorReactionType
    {
        Cancel,
        EscapePressed,
        LoadCancelled
    }
}
