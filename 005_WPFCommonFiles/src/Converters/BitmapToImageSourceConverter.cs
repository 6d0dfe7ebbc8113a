using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.Converters
{
    /// <summary>
    /// Copies a System.Drawing Bitmap into a WPF BitmapImage by way of PNG bytes; any other input
    /// gives null.
    /// </summary>
    public class BitmapToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Bitmap bitmap;

            if (value is Bitmap)
            {
                bitmap = value as Bitmap;
            }
            else
            {
                return null;
            }

            using (var memory = new MemoryStream())
            {
                // PNG is lossless and keeps alpha; the stream must be rewound before the decoder
                // reads it.
                bitmap.Save(memory, ImageFormat.Png);
                memory.Seek(0, SeekOrigin.Begin);

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad decodes the image inside EndInit, so the stream can be disposed when the
                // using block closes.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memory;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        /// <summary>
        /// This method is not expected to ever be called, but if it is called, 
        /// it is not expected to be implemented and therefore needs to throw 
        /// <see cref="NotImplementedException" />
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
