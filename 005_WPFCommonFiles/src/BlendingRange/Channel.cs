namespace WPFCommonFiles.BlendingRange
{
    /// <summary>
    /// The colour channel a blending range preset acts on.
    /// </summary>
    public enum Channel
    {
        Gray,
        Red,
        Green,
        Blue,
        Brightness
    }
}
