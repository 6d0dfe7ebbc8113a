/*
 * Passes a font family name through unchanged when WPF can load it, and otherwise substitutes the
 * configured FallbackFont. Values that are not strings are returned as they are.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace WPFCamtasia.UI
{
    public class FontFallbackConverter : System.Windows.Data.IValueConverter
    {
        private bool IsRenderableWPFFont(string familyName)
        {
            try
            {
                // Only an exception counts as failure; the bool from TryGetGlyphTypeface is
                // discarded. A family with no typefaces makes First throw and so also counts as
                // unrenderable.
                new FontFamily(familyName).GetTypefaces().First().TryGetGlyphTypeface(out _);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public string FallbackFont
        {
            get; set;
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (FallbackFont == null || FallbackFont == string.Empty)
            {
                // A missing fallback is treated as a setup error and reported on every conversion,
                // even when the font would have rendered.
                throw new ArgumentException(nameof(FallbackFont));
            }

            string fontFamilyName = value as string;
            if (fontFamilyName != null && !IsRenderableWPFFont(fontFamilyName))
            {
                return FallbackFont;
            } else
            {
                return value;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
