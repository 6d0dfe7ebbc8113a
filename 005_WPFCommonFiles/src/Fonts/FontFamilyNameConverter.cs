/*
 * Converts font family names between their en-US name and their name in the current thread
 * culture, using System.Drawing.FontFamily.GetName with a locale ID. A name containing one fixed
 * family string is returned unchanged. So is a name that System.Drawing rejects with
 * ArgumentException.
 */
using System;
using System.Globalization;
using System.Threading;

namespace WPFCommonFiles.Fonts
{
    using NeverTranslateNS;
#pragma warning disable IDE0130
    public static class FontFamilyNameConverter
#pragma warning restore IDE0130
    {
        public static string ToEnglishFontFamily(string UIFontFamily)
        {
            if (!ShouldConvert(UIFontFamily))
            {
                return UIFontFamily;
            }

            try
            {
                System.Drawing.FontFamily tempFont = new(UIFontFamily);
                // The LCID of the en-US culture selects the English form of the name.
                int lcid = new CultureInfo(NeverTranslateClass.NeverTranslate("en-US")).LCID;
                return tempFont.GetName(lcid);
            }
            catch(System.ArgumentException)
            {
                // This can occur if the font doesn't exist
                return UIFontFamily;
            }

        }

        public static string ToUIFontFamily(string EnglishFontFamily)
        {
            if (!ShouldConvert(EnglishFontFamily))
            {
                return EnglishFontFamily;
            }
            
            try
            {
                System.Drawing.FontFamily tempFont = new(EnglishFontFamily);
                // Uses CurrentCulture, not CurrentUICulture, to choose the language of the
                // returned name.
                int lcid = Thread.CurrentThread.CurrentCulture.LCID;
                return tempFont.GetName(lcid);
            }
            catch(System.ArgumentException)
            {
                // This can occur if the English font doesn't exist
                return EnglishFontFamily;
            }
        }

        /// <summary>
        /// string.Contains is an ordinal, case-sensitive substring test. A null name throws
        /// NullReferenceException here, before any conversion is tried.
        /// </summary>
        private static bool ShouldConvert(string CandidateName)
        {
            return !CandidateName.Contains(NeverTranslateClass.NeverTranslate("Source Sans Pro"));
        }
    }
}
