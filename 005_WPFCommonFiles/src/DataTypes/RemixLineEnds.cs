namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The line end of a remix arrow or line; parsed from and written as its name. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum RemixLineEnds
    {
        Indeterminate,
        Oval,
        NoEnd,
        VArrow,
        LongArrow,
        SolidArrow,
        BasicArrow,
        Triangle,
        SolidSlimArrow
    }
}
