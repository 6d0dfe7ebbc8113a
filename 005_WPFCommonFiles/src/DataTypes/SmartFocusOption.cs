/*
 * SmartFocus handling choices; UndefinedOption is zero, so it is the default.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum SmartFocusOption
    {
        UndefinedOption = 0,
        Merge,
        RemoveAll
    }
}
