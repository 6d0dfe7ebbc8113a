namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The glyph a message box shows beside its text.
    /// </summary>
    public enum MessageBoxContentImage
    {
        None,
        Error,
        Warning,
        Question,
        Information,
        Success,
        Exclamation,
        Stop
    }
}
