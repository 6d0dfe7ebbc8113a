namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Indeterminate is last, after the real styles.
    /// </summary>
    public enum KeystrokeStyle
    {
        KeystrokeGray,
        KeystrokeClear,
        KeystrokeTraditional,
        KeystrokeWhiteOutline,
        Indeterminate
    }
}
