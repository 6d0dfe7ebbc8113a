/*
 * Picks the glyph object used to show what kind of media an item is. It accepts two kinds of
 * input: media bin entries, chosen by item type, and library assets, chosen by asset type. Any
 * other input gives null. The glyphs are supplied through the settable properties and returned
 * unchanged, so the converter only chooses among them.
 */
using System.Globalization;
using System.Windows.Data;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;
using System;
using System.Windows;
using InteropDependencies.AssetLibrary;
using WPFCommonFiles.DataTypes;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCamtasia.Converters
{
    public class MediaTypeToGlyphConverter : IValueConverter
    {
        /// <summary>
        /// Each glyph stays null until it is assigned, so an unassigned glyph reaches the binding
        /// as null.
        /// </summary>
        public object VideoGlyph { get; set; }
        public object ImageGlyph { get; set; }
        public object AudioGlyph { get; set; }
        public object RecordingGlyph { get; set; }
        public object CalloutGlyph { get; set; }
        public object SnagxGlyph { get; set; }
        public object GroupGlyph { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is MediaSourceViewModel binItem)
            {
                // The extension check ignores case, so "clip.SNAGX" counts. The result matters
                // only for images.
                var isSnagx = string.Equals(System.IO.Path.GetExtension(binItem.ItemPath), ".snagx", StringComparison.CurrentCultureIgnoreCase);

                switch (binItem.ItemType)
                {
                    case BinItemTypes.RecordingSession:
                        return RecordingGlyph;
                    case BinItemTypes.Video:
                        return VideoGlyph;
                    case BinItemTypes.Audio:
                        return AudioGlyph;
                    case BinItemTypes.Image:
                        // Image bin items whose file ends in .snagx get their own glyph. Every
                        // other image gets ImageGlyph.
                        return isSnagx ? SnagxGlyph : ImageGlyph;
                    default:
                        return null;
                }
            }
            else if (value is AssetViewModel asset)
            {
                switch (asset.AssetType)
                {
                    // Both grouped asset kinds share GroupGlyph.
                    case AssetType.PresentationAsset:
                        return GroupGlyph;
                    case AssetType.AvembledAsset:
                        return GroupGlyph;
                    case AssetType.Video:
                        return VideoGlyph;
                    case AssetType.Audio:
                        return AudioGlyph;
                    case AssetType.Callout:
                        return CalloutGlyph;
                    case AssetType.Image:
                        return ImageGlyph;
                    // Asset types not listed here give null.
                    default:
                        return null;
                }
            }

            // Values of any other type, including null, end here.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
