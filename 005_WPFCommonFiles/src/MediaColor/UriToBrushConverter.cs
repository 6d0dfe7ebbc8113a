/*
 * One-way converter that turns a pattern image URI into a small, tiled, frozen image brush. It
 * returns a transparent brush when there is no URI.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.MediaColor
{
    public class UriToBrushConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is Uri colorPatternImageUri)
            {
                // The bitmap is loaded from the URI and tiled in 12 by 12 device-independent units
                // whatever the target size. FlipY mirrors every other row of tiles vertically.
                var imageBrush = new ImageBrush(new BitmapImage(colorPatternImageUri));
                imageBrush.Viewport = new Rect(0, 0, 12, 12);
                imageBrush.ViewportUnits = BrushMappingMode.Absolute;
                imageBrush.TileMode = TileMode.FlipY;
                imageBrush.AlignmentY = AlignmentY.Bottom;
                imageBrush.Stretch = Stretch.Uniform;
                // Freezing makes the brush read-only, so it can be shared and used across threads.
                imageBrush.Freeze();
                return imageBrush;
            }

            // Null or non-Uri input, such as the Default option's null pattern, gives Transparent.
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
