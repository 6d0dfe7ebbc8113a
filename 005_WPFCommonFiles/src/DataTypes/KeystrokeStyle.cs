namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Indeterminate is last, after the real styles.
    /// </summary>
    public enum KeystrokeStyle
    {
        Gray,
        Clear,
        Traditional,
        WhiteOutline,
        Indeterminate
    }
}
