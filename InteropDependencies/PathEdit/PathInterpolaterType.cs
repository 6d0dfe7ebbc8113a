namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// The easing of the movement between two path points. Unknown and Unset stand for a selection
    /// whose points differ or that has no point.
    /// </summary>
    public enum PathInterpolaterType
    {
        Unknown,
        Unset,
        TypeEaseNone,
        TypeEaseIn,
        TypeEaseOut,
        TypeEaseBoth,
        Linear,
        EaseIn,
        EaseOut,
        EaseInEaseOut
    }
}
