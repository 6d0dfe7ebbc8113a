/*
 * Pairs a TextFontStyle value with the text shown for it in a combo box.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Fonts
{
    public class FontStyleComboxItem
    {
        public string DisplayString { get; set; }
        public TextFontStyle textFontStyle { get; set; }
    }
}
