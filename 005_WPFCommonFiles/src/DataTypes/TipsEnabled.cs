/*
 * Three-level setting with implicit values None = 0, Some = 1 and All = 2.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum TipsEnabled
    {
        None,
        Some,
        All,
    }
}
