/*
 * Turns an ImportType into localized text from PluginResources; only ImportToMediaBin selects the
 * recordings text, and everything else gets the ImportToRev text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CommonManagedRes;
using Zoom.DataTypes;

namespace Zoom.Converters;

public class ImportTypeToContentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null or wrongly typed input still yields the ImportToRev text rather than null.
        if (!(value is ImportType importType))
        {
            return PluginResources.Zoom_IDS_ImportToRev;
        }

        switch (importType)
        {
            case ImportType.ImportToRev:
                return PluginResources.Zoom_IDS_ImportToRev;
            case ImportType.ImportToMediaBin:
                return PluginResources.Zoom_IDS_ImportRecordings;
            default:
                return PluginResources.Zoom_IDS_ImportToRev;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Converting back always throws, so this converter is only usable in one-way bindings.
        throw new NotImplementedException();
    }
}
