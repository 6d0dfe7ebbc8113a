/*
 * Describes one LUT list entry: a display name plus separator, header and enabled flags.
 */
namespace WPFCommonFiles.LUTs
{
    public interface ILUTSource
    {
        string DisplayName { get; }
        bool IsSeparator { get; }
        bool IsHeader { get; }
        bool IsEnabled { get;  }
    }
}
