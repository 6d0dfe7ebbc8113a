/*
 * Tests a font family name by constructing a System.Drawing FontFamily from it.
 */
using System;
using System.Drawing;
using WPFCommonFiles.Fonts;

namespace WPFCommonFiles.Helpers
{
    public class FontFamilyVerifier : IFontFamilyVerifier, WPFCommonFiles.Interfaces.IFontFamilyVerifier
    {
        public bool IsValidFontFamily(string fontName)
        {
            try
            {
                // GDI+ throws when the name matches no installed family; the catch turns any
                // exception into false.
                var result = new FontFamily(fontName);
                return result != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
