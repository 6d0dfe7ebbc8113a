/*
 * Returns the available font families as item view models.
 */
using System.Collections.Generic;


namespace WPFCommonFiles.Fonts
{
    public interface IFontLoader
    {
        IEnumerable<FontFamilyItemViewModel> GetAvailableFontFamilies();
    }
}
