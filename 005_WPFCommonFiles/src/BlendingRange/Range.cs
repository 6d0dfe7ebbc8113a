namespace WPFCommonFiles.BlendingRange
{
    /// <summary>
    /// The tonal range a blending range preset covers.
    /// </summary>
    public enum Range
    {
        All,
        Shadows,
        Midtones,
        Highlights,
        Low,
        Medium,
        Large,
        XLarge
    }
}
