using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;
using WPFCommonFiles.CustomControls;
using System.Globalization;
using System.Windows.Media;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using WPFCommonFiles.Interfaces;
using HeaderSeparatorItemBase = WPFCommonControls.ViewModels.HeaderSeparatorItemBase;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Helper class dealing with translating between font families & fonts.
    /// Font families are the base definition of the font used but each family can include multiple fonts. For spec you find in the editor referenced in photoshop as a font the base set of fonts is a font family.
    /// Fonts are the combination of a font family and other aspects of the font. Fonts are primiarly used in rendering text, where font families are visible to the user.
    /// 
    /// Documentation for the differences between the two here: https://msdn.microsoft.com/en-us/library/system.drawing.fonts.font.aspx?f=255&MSPPError=-2147217396
    /// </summary>
    /// 
    // Font names used here are never translated, so English names are used throughout.
    public static class FontHelper
    {
        /// <summary>
        /// 11pt at 96 dpi is 11 * 96 / 72 = 14.667 px; System.Drawing.Font takes this as points, so
        /// keep both uses in mind when changing it.
        /// </summary>
        public static float DefaultFontSize = 14.667f; //for 11pt font, font size is 14.67px. At 96dpi

        public static string DefaultApplicationFontName = NeverTranslateNS.NeverTranslateClass.NeverTranslate("Proxima Nova Bold"); //Proxima Nova Bold
        /// <summary>
        /// The WPF family and the GDI+ font below share one name so that UI text and rendered text
        /// resolve to the same face.
        /// </summary>
        public static System.Windows.Media.FontFamily DefaultApplicationFontFamily = new System.Windows.Media.FontFamily(DefaultApplicationFontName); //Proxima Nova Bold
        public static System.Drawing.Font DefaultApplicationFont = new System.Drawing.Font(DefaultApplicationFontName, DefaultFontSize); //Proxima Nova Bold

        /// <summary>
        /// Folds the Semibold family onto its base family, so both names show up as one entry in
        /// the font list.
        /// </summary>
        private static string updatedFamilyName(string familyName)
        {
            if (familyName == NeverTranslateNS.NeverTranslateClass.NeverTranslate("Source Sans Pro Semibold"))
            {
                familyName = NeverTranslateNS.NeverTranslateClass.NeverTranslate("Source Sans Pro");
            }

            return familyName;
        }

        /// <summary>
        /// Returns the list of font families installed on the current system as header separator items.
        /// Uses the editor's font families when available, otherwise falls back to the installed system fonts
        /// that have a regular style.
        /// </summary>
        /// <returns></returns>
        public static List<HeaderSeparatorItemBase> LoadFontFamilies(IEditorInterop editorInterop = null)
        {
            // Stays null, not empty, when the editor gives no families; the null is what triggers
            // the system fallback below.
            List<HeaderSeparatorItemBase> toReturn = null;

            //Help them out by giving them the family so it has the same alignment as when they save out.
            if (editorInterop != null)
            {
                List<string> fontFamilies = editorInterop.GetUnmanagedFontFamilies();
                // An empty list from the editor counts as unavailable, so the user still gets the
                // installed system fonts.
                if (fontFamilies != null && fontFamilies.Any())
                {
                    toReturn = new List<HeaderSeparatorItemBase>(fontFamilies.Count);
                    for (int i = 0; i < fontFamilies.Count; i++)
                    {
                        // Editor names go through the same renaming as system names, so the list
                        // looks the same whichever source filled it.
                        var item = new HeaderSeparatorItemBase { StringVal = updatedFamilyName(fontFamilies[i]) };
                        toReturn.Add(item);
                    }
                }
            }

            //Will load the installed system fonts if we don't have a better option
            if (toReturn == null)
            {
                //Note: this approach does not include all fonts currently being used in the document.
                var installedFontCollection = new InstalledFontCollection();
                // Get the array of FontFamily objects.
                var fontFamiliesMax = installedFontCollection.Families.GetLength(0);
                toReturn = new List<HeaderSeparatorItemBase>(fontFamiliesMax);
                // Loop through the fontFamilies.
                for (int j = 0; j < fontFamiliesMax; j++)
                {
                    var current = installedFontCollection.Families[j];

                    // Families without a regular style are skipped, because a plain font of that
                    // family cannot be created.
                    if (current.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                    {
                        var item = new HeaderSeparatorItemBase { StringVal = updatedFamilyName(current.Name) };
                        toReturn.Add(item);
                    }
                }
            }

            // Never null: at worst this is an empty list when no installed family has a regular
            // style.
            return toReturn;
        }

        /// <summary>
        /// Returns the family's en-US name, e.g. a localized name shown in the UI comes back as the
        /// English name used when saving.
        /// </summary>
        public static string ToEnglishFontFamily(string UIFontFamily)
        {
            try
            {
                // Throws ArgumentException when the family is not installed; that case is caught
                // below.
                var uiFont = new System.Drawing.FontFamily(UIFontFamily);
                var culture = new CultureInfo(NeverTranslateNS.NeverTranslateClass.NeverTranslate("en-US"));
                var lcid = culture.LCID;
                return uiFont.GetName(lcid);
            }
            catch (ArgumentException)
            {
                Debug.WriteLine($"Font not found! {UIFontFamily}");
                // An unknown family is passed back unchanged rather than failing, so callers
                // always get a usable string.
                return UIFontFamily;
            }
        }

        /// <summary>
        /// The reverse of ToEnglishFontFamily: the name follows the current thread's UI culture,
        /// not the formatting culture.
        /// </summary>
        public static string ToUIFontFamily(string EnglishFontFamily)
        {
            try
            {
                var englishFont = new System.Drawing.FontFamily(EnglishFontFamily);
                var uiCulture = Thread.CurrentThread.CurrentUICulture;
                var lcid = uiCulture.LCID;
                return englishFont.GetName(lcid);
            }
            catch (ArgumentException)
            {
                Debug.WriteLine($"Font not found! {EnglishFontFamily}");
                // As above, a missing font returns the input name unchanged.
                return EnglishFontFamily;
            }
        }
    }
}
