namespace InteropDependencies.CursorPath
{
    /// <summary>
    /// The easing of the cursor between two path points.
    /// </summary>
    public enum CursorPathInterpolaterType
    {
        EaseBoth,
        EaseIn,
        EaseOut,
        EaseNone
    }
}
