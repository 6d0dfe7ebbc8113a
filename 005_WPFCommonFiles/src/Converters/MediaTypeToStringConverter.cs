/*
 * Maps a MediaTypes value to a localized media-type label. The value is parsed from its text and
 * the OffscreenEdit flag is cleared. Any value with the Trec flags returns the Trec label, and the
 * rest must match one switch case exactly. A failed parse or an unlisted flag combination gives an
 * empty string.
 */
using InteropDependencies.Media;
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFCommonFiles.Converters
{
    public class MediaTypeToStringConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This empty default is what failed parses and unmatched values return.
            var type = string.Empty;
            // Filled by Enum.TryParse from the value's text, which accepts enum names,
            // comma-separated flag names and numeric strings.
            MediaTypes mediaType;

            // Make sure we're dealing with a MediaTypes enum
            if (!Enum.TryParse(value.ToString(), out mediaType))
            {
                return type;
            }
            
            // If the media is editable offscreen, then we need to clear the bit for the comparison to succeed
            if ((mediaType & MediaTypes.OffscreenEdit) == MediaTypes.OffscreenEdit)
            {
                // Clearing the bit lets Video | Audio | OffscreenEdit reach the Video | Audio
                // case.
                mediaType &= ~MediaTypes.OffscreenEdit;
            }

            // This test runs before the switch, so Trec wins over every other flag set alongside
            // it.
            if ((mediaType & MediaTypes.Trec) == MediaTypes.Trec)
            {
                return WPFElementsRes.Properties.Resources.IDS_Media_Trec;
            }

            switch (mediaType)
            {
                case MediaTypes.Placeholder:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Placeholder;
                    break;
                // Video and Audio together is the only combination with its own label; Video |
                // Image, for example, falls to default and returns empty.
                case (MediaTypes.Video | MediaTypes.Audio):
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Video_Audio;
                    break;
                case MediaTypes.Audio:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Audio;
                    break;
                case MediaTypes.Video:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Video;
                    break;
                case MediaTypes.Screen:
                    // Legacy screen record MediaTypes enum
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Video;
                    break;
                case MediaTypes.Image:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Image;
                    break;
                case MediaTypes.Callout:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Callout;
                    break;
                case MediaTypes.Group:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Group;
                    break;
                case MediaTypes.RevMedia:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_RevMedia;
                    break;
                case MediaTypes.Transition:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Transition;
                    break;
                case MediaTypes.Caption:
                    type = WPFElementsRes.Properties.Resources.IDS_Media_Caption;
                    break;
                default:
                    break;
            }

            return type;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
