namespace InteropDependencies.Animations
{
    /// <summary>
    /// What to do with the existing animations when smart focus is applied again.
    /// </summary>
    public enum SmartFocusOption
    {
        Cancel,
        Merge,
        ReplaceAll
    }
}
