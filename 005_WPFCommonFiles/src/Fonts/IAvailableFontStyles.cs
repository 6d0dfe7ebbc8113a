/*
 * Looks up a font style item from bold and italic flags, and sets a TextFontStyle.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Fonts
{
    public interface IAvailableFontStyles
    {
        FontStyleComboxItem GetFontStyle(bool isBold, bool isItalic);
        void SetFontStyle(TextFontStyle textFontStyle);
    }
}
