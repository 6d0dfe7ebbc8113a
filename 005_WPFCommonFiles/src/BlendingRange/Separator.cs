/*
 * A blank, always-enabled entry that marks itself as a separator among presets.
 */
namespace WPFCommonFiles.BlendingRange
{
    public class Separator : IBlendingRangePreset
    {
        public string DisplayName => string.Empty;

        public bool IsSeparator => true;

        public bool IsHeader => false;

        public bool IsEnabled => true;
    }
}
