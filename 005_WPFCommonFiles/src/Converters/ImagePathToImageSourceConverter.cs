/*
 * Turns a Uri into a BitmapImage for image bindings, returning UnsetValue for anything else or
 * when reading fails. Every XAML use receives the one static instance from ProvideValue.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.Converters
{
    // This converter is a singleton
    public class ImagePathToImageSourceConverter : MarkupExtension, IValueConverter
    {
        private static readonly ImagePathToImageSourceConverter _instance = new ImagePathToImageSourceConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a Uri is accepted; a path given as a string also yields UnsetValue.
            var imagePath = value as Uri;

            if (imagePath == null)
            {
                return DependencyProperty.UnsetValue;
            }

            try
            {
                // OnLoad caching makes LoadThumbnail read the file during EndInit, so read
                // failures surface here inside the try. Only IOException is caught.
                return LoadThumbnail(imagePath);
            }

            // The image could not be read, e.g. because it is missing from the cache.
            catch (IOException)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        public BitmapImage LoadThumbnail(Uri thumbnailFilePath)
        {
            var imageSource = new BitmapImage();
            imageSource.BeginInit();
            // OnLoad reads the whole image into memory at EndInit, so the file is not kept open
            // once loading finishes.
            imageSource.CacheOption = BitmapCacheOption.OnLoad;
            imageSource.UriSource = thumbnailFilePath;
            imageSource.EndInit();

            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Converting from ImageSource to string is unsupported, only the other direction. You may need to change your binding mode.");
        }
    }
}
