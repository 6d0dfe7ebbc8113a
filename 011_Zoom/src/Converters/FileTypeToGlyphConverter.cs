/*
 * Picks one of the glyph objects assigned to the converter for a FileType value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Zoom.DataTypes;

namespace Zoom.Converters;

public class FileTypeToGlyphConverter : IValueConverter
{
    public object VideoGlyph { get; set; }

    public object ImageGlyph { get; set; }

    public object AudioGlyph { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null or any value that is not a FileType gives null.
        if (!(value is FileType fileType))
        {
            return null;
        }

        switch (fileType)
        {
            case FileType.MP4:
                return VideoGlyph;
            case FileType.M4A:
                return AudioGlyph;
            // Any file type other than MP4 and M4A also gets the video glyph.
            default:
                return VideoGlyph;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Converting back always throws, so this converter is only usable in one-way bindings.
        throw new NotImplementedException();
    }
}
