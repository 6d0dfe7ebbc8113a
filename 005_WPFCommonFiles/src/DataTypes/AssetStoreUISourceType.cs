/*
 * Three asset store UI source values, numbered 0 to 2 by default.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum AssetStoreUISourceType
    {
        Menu,
        DropDown,
        Link
    }
}
