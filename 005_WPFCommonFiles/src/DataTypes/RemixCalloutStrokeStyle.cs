namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The outline style of a remix callout; parsed from and written as its name. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum RemixCalloutStrokeStyle
    {
        Indeterminate,
        Solid,
        Double,
        Dotted,
        Dashed,
        ThickThinRev,
        SlimDash,
        Custom1
    }
}
