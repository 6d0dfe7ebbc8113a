/*
 * Converts an asset category name coming from a binding into an AssetLibrary.AssetType, in one
 * direction only; several categories share one type, and null or unrecognised input falls back to
 * Title.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AssetLibrary = InteropDependencies.AssetLibrary;

namespace WPFCommonFiles.AssetService
{
    public class AssetCategoryToAssetTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null takes the same fallback as an unknown category, so the binding gets an
            // AssetType for any input.
            if (value == null)
            {
                return AssetLibrary.AssetType.Title;
            }

            AssetLibrary.AssetType assetType;
            // Matching is exact and case-sensitive on ToString(), so "photo" reaches default; the
            // "Title" category yields MotionGraphic, not AssetType.Title.
            switch (value.ToString())
            {
                case "Footage":
                    // Footage, MotionBackground, Animation and Effect all collapse into Media, so
                    // the mapping has no unique inverse.
                    assetType = AssetLibrary.AssetType.Media;
                    break;
                case "MotionBackground":
                    assetType = AssetLibrary.AssetType.Media;
                    break;
                case "Photo":
                    assetType = AssetLibrary.AssetType.Image;
                    break;
                case "Music":
                    assetType = AssetLibrary.AssetType.Audio;
                    break;
                case "SoundEffect":
                    assetType = AssetLibrary.AssetType.Audio;
                    break;
                case "Title":
                    assetType = AssetLibrary.AssetType.MotionGraphic;
                    break;
                case "MotionGraphic":
                    assetType = AssetLibrary.AssetType.MotionGraphic;
                    break;
                case "Animation":
                    assetType = AssetLibrary.AssetType.Media;
                    break;
                case "Effect":
                    assetType = AssetLibrary.AssetType.Media;
                    break;
                default:
                    assetType = AssetLibrary.AssetType.Title;
                    break;
            }

            return assetType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target binding is supported; a two-way binding throws here.
            throw new NotSupportedException();
        }
    }
}
