namespace WPFCommonControls
{
    /// <summary>
    /// An entry of a blend mode list: a mode, a header or a separator.
    /// </summary>
    public interface IBlendMode
    {
        string DisplayName { get; }

        bool IsSeparator { get; }

        bool IsHeader { get; }

        bool IsEnabled { get; }
    }
}
