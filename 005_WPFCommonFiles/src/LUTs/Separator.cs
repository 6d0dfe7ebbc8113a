/*
 * List entry that marks a separator: empty name, separator flag set, enabled, not a header.
 */
namespace WPFCommonFiles.LUTs
{
    public class Separator : ILUTSource
    {
        public string DisplayName => string.Empty;
        public bool IsSeparator => true;
        public bool IsHeader => false;
        public bool IsEnabled => true;
    }
}
