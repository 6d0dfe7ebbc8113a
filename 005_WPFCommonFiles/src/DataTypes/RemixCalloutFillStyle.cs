namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The fill style of a remix callout; parsed from and written as its name. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum RemixCalloutFillStyle
    {
        Indeterminate,
        Solid,
        Gradient
    }
}
