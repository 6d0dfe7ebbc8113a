namespace WPFCommonFiles.BlendingRange
{
    /// <summary>
    /// An entry of the blending range preset list: a preset, a header or a separator.
    /// </summary>
    public interface IBlendingRangePreset
    {
        string DisplayName { get; }

        bool IsSeparator { get; }

        bool IsHeader { get; }

        bool IsEnabled { get; }
    }
}
