/*
 * Turns a media bin item type into its localized media label for display. The value is parsed from
 * its string form, so the enum itself works, and so does a string holding a member name or number.
 * The converter is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Converters
{
    public class BinItemTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BinItemTypes itemType;
            // Any value whose text is not a BinItemTypes name or number gives an empty string
            // instead of an error.
            if (!Enum.TryParse(value.ToString(), out itemType))
                return string.Empty;

            switch (itemType)
            {
                case BinItemTypes.RecordingSession:
                    return Resources.IDS_Media_ScreenRecording;
                case BinItemTypes.Video:
                    return Resources.IDS_Media_Video;
                case BinItemTypes.Image:
                    return Resources.IDS_Media_Image;
                case BinItemTypes.Audio:
                    return Resources.IDS_Media_Audio;
                // Other members of the enum have no label and also show as blank.
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
