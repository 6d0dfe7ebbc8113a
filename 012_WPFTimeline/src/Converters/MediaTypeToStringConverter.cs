/*
 * Turns a media type into a localized label for display, in one direction only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using WPFElementsRes.Properties;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace WPFTimeline.Converters
{
    public class MediaTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            MediaTypes mediaTypes = MediaTypes.NoMedia;
            // Parsing the value's text accepts a MediaTypes value or a string holding its
            // exact-case name or number; null or unparseable input gives an empty string. For
            // example, MediaTypes.PIP becomes "PIP", parses back to PIP, and yields
            // IDS_Media_Video.
            if (!Enum.TryParse<MediaTypes>(value?.ToString(), out mediaTypes))
            {
                return result;
            }

            // Several types share one label, such as PIP and ScreenImage; a type without a case,
            // NoMedia included, keeps the empty string.
            switch (mediaTypes)
            {
                case MediaTypes.AudioOnly:
                    result = Resources.IDS_Media_Audio;
                    break;
                case MediaTypes.PIP:
                case MediaTypes.ScreenImage:
                    result = Resources.IDS_Media_Video;
                    break;
                case MediaTypes.VideoAudio:
                case MediaTypes.QuizVideoAudio:
                    result = Resources.IDS_Media_Video_Audio;
                    break;
                case MediaTypes.ImageOnly:
                    result = Resources.IDS_Media_Image;
                    break;
                case MediaTypes.CalloutOnly:
                    result = Resources.IDS_Media_Callout;
                    break;
                case MediaTypes.Group:
                    result = Resources.IDS_Media_Group;
                    break;
                case MediaTypes.TransitionMin:
                    result = Resources.IDS_Media_Transition;
                    break;
                case MediaTypes.CaptionsOnly:
                    result = Resources.IDS_Media_Caption;
                    break;
                case MediaTypes.TrecOnly:
                case MediaTypes.TrecMobileOnly:
                case MediaTypes.TrecMobileImageOnly:
                    result = Resources.IDS_Media_Trec;
                    break;
                case MediaTypes.PlaceholderMaxNoMedia:
                    result = Resources.IDS_Media_Placeholder;
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting a label back to a type is not supported and throws.
            throw new NotSupportedException();
        }
    }
}
