/*
 * Picks the glyph type the media bin shows for an item, for one-way WPF bindings. Only
 * MediaSourceViewModel values are mapped by item type; any other value, and any unlisted item
 * type, gives Unknown. Video items get a separate glyph when the item path has the .snagx
 * extension.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using NeverTranslateNS;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.Converters
{
    public class BinItemVMToGlyphTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is MediaSourceViewModel mediaBinItemViewModel)
            {
                var extension = Path.GetExtension(mediaBinItemViewModel.ItemPath);
                // The comparison ignores case under the current culture, so ".SNAGX" matches too;
                // a path with no extension yields an empty string, which matches nothing and falls
                // back to the Video glyph.
                bool IsSnagX(string sourceExt) => string.Equals(sourceExt, @".snagx".NeverTranslate(), StringComparison.CurrentCultureIgnoreCase);
                return mediaBinItemViewModel.ItemType switch
                {
                    BinItemTypes.ConvertedPowerPoint => MediaBinGlyphTypes.PPT,
                    BinItemTypes.IntegratedPowerPoint => MediaBinGlyphTypes.IntegratedPPT,
                    BinItemTypes.TalkingHead => MediaBinGlyphTypes.Talking,
                    BinItemTypes.Video => IsSnagX(extension) ? MediaBinGlyphTypes.SnagX : MediaBinGlyphTypes.Video,
                    _ => MediaBinGlyphTypes.Unknown,
                };
            }

            return MediaBinGlyphTypes.Unknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way conversion is supported; binding back throws.
            throw new NotImplementedException();
        }
    }
}
