/*
 * Contract for reporting whether a given font family name is valid.
 */
namespace WPFCommonFiles.Fonts
{
    public interface IFontFamilyVerifier
    {
        bool IsValidFontFamily(string fontName);
    }
}
