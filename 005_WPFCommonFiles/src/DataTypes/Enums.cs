/*
 * Enums for text font styles and for the library or media bin tab mode.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum TextFontStyle
    {
        Bold,

        Regular,

        BoldItalic,

        RegularItalic
    }

    public enum LibraryMediaBinTabMode
    {
        MediaBin,
        Library
    }	
}
