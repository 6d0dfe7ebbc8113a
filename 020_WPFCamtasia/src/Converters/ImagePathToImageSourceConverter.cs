/*
 * Turns a Uri bound in XAML into a BitmapImage for display, in one direction only. As a
 * MarkupExtension it can be written inline in a binding, and every such use gets the same shared
 * instance.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Converters
{
    public class ImagePathToImageSourceConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The converter has no other fields, so every XAML use behaves the same.
        /// </summary>
        private static readonly ImagePathToImageSourceConverter _instance = new ImagePathToImageSourceConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance;
        }

        /// <summary>
        /// Anything that is not a Uri, including null or a plain string path, yields UnsetValue. An
        /// IOException while loading also yields UnsetValue, so the target property keeps its
        /// default value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Uri thumbnailPath = value as Uri;
            if (thumbnailPath == null)
            {
                return DependencyProperty.UnsetValue;
            }
            try
            {
                return LoadThumbnail(thumbnailPath);
            }
            catch (IOException)
            {
                //do not set thumbnail if unable to get the thumbnail.
            }
            return DependencyProperty.UnsetValue;
        }

        // Loading an image from a disk in WPF (C#)- http://stackoverflow.com/a/23340510/7966118
        public BitmapImage LoadThumbnail(Uri thumbnailFilePath)

        {

            var imageBitmap = new BitmapImage();

            imageBitmap.BeginInit();

            // With OnLoad, the whole image is read during EndInit, so the file is not held open
            // after the call returns.
            imageBitmap.CacheOption = BitmapCacheOption.OnLoad;

            imageBitmap.UriSource = thumbnailFilePath;

            imageBitmap.EndInit();

            return imageBitmap;

        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Converting from ImageSource to string is unsupported, only the other direction. You may need to change your binding mode.");
        }
    }
}
