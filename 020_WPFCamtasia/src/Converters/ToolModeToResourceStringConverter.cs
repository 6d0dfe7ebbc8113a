/*
 * Converts a ToolMode into its localized label for preferences. A value that is not a ToolMode
 * gives null. The converter is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InteropDependencies;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Converters
{
    public class ToolModeToResourceStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ToolMode))
            {
                return null;
            }

            switch ((ToolMode) value)
            {
                case ToolMode.MediaBin:
                    return Resources.IDS_Preferences_ToolMode_MediaBin;
                case ToolMode.Stock:
                    // The Stock label is a format string, and the product name fills its
                    // placeholder.
                    return string.Format(Resources.IDS_Preferences_ToolMode_AssetService, "Camtasia");
                case ToolMode.Library:
                    return Resources.IDS_Preferences_ToolMode_Library;
                case ToolMode.Favorites:
                    return Resources.IDS_Preferences_ToolMode_Favorites;
                case ToolMode.Annotations:
                    return Resources.IDS_Preferences_ToolMode_Annotations;
                case ToolMode.Automatic:
                // Automatic and every mode not listed above, such as VisualEffects, show the
                // Automatic label.
                default:
                    return Resources.IDS_Preferences_ToolMode_Automatic;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; any binding that writes back throws.
            throw new NotImplementedException();
        }
    }
}
