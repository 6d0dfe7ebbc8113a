/*
 * Formats a long ID by grouping its digits in fours from the right and placing the result in the
 * localized ID prefix format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using CommonManagedRes;

namespace Zoom.Converters;

public class ZoomIDFormattingConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a boxed long is accepted; an int or null gives null.
        if (!(value is long))
        {
            return null;
        }

        string formattedID = formatID(((long)value).ToString());
        return string.Format(PluginResources.Zoom_IDS_IDPrefix, formattedID);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    private static string formatID(string idUnformatted)
    {
        // Reverses the digits, adds a space after every four, reverses back and trims; e.g.
        // 1234567890 becomes "0987 6543 21", then "12 3456 7890".
        return new string((from v in System.Text.RegularExpressions.Regex.Replace(new string(idUnformatted.Reverse().ToArray()), ".{4}", "$0 ")
                           select v).Reverse().ToArray()).ToString().TrimStart();
    }
}
