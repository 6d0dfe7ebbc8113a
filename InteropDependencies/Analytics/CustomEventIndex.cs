namespace InteropDependencies.Analytics
{
    /// <summary>
    /// Index of a custom analytics property slot that the engine keeps for the session.
    /// </summary>
    public enum CustomEventIndex
    {
    }
}
