namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// The shape of a path on each side of a point: straight (linear) or curved. Unknown and Unset
    /// stand for a selection whose points differ or that has no point.
    /// </summary>
    public enum PathLineType
    {
        Unknown,
        Unset,
        LinearInLinearOut,
        LinearInCurvedOut,
        CurvedInLinearOut,
        CurvedInCurvedOut
    }
}
