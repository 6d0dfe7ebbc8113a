/*
 * Loads a thumbnail image from a URI at a limited decoded height. The height comes from the
 * converter parameter and falls back to 270 pixels. Non-URI values, non-positive heights and load
 * failures all give null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Converters
{
    /// <summary>
    /// Converts a thumbnail URI to a BitmapImage loaded with DecodePixelHeight
    /// to limit in-memory image size and reduce memory usage.
    /// </summary>
    public class ThumbnailUriToBitmapImageConverter : IValueConverter
    {
        public const int DefaultThumbnailHeight = 270;

        /// <summary>
        /// DecodePixelHeight makes the decoder scale the image as it reads it, and width stays
        /// proportional because it is not set. OnLoad reads the whole image during EndInit.
        /// </summary>
        private BitmapImage LoadImageAtHeight(Uri uri, int height)
        {
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.UriSource = uri;
            bitmapImage.DecodePixelHeight = height;
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.EndInit();
            return bitmapImage;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int height = DefaultThumbnailHeight;
            // Accepts the parameter as an int or as text. Both "120" and 120 give 120, and
            // anything unparseable keeps 270.
            if (parameter != null && int.TryParse(parameter.ToString(), out int parsedHeight))
            {
                height = parsedHeight;
            }

            // A zero or negative height skips loading and gives null.
            if (value is Uri uri && height > 0)
            {
                try
                {
                    return LoadImageAtHeight(uri, height);
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
