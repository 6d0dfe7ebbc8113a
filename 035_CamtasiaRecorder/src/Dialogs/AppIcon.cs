/*
 * Draws the icon Windows associates with the file named by ApplicationPath, at a fixed size of 16
 * by 16. Setting the dependency property runs OnPathChanged. That callback takes the image from a
 * cache shared by every instance, or extracts it through GetIcon and stores it there. Because the
 * property is registered as affecting render, the next render pass has OnRender draw whatever
 * image is stored on the instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CamtasiaRecorder.Dialogs
{
    public class AppIcon : FrameworkElement
    {
        private ImageSource _imageSource;
        /// <summary>
        /// Keyed by the exact path string, so two different spellings of the same file are
        /// extracted separately. A failed extraction is stored as null and is not retried for that
        /// path.
        /// </summary>
        private static readonly Dictionary<string, ImageSource> _iconCache = new Dictionary<string, ImageSource>();

        /// <summary>
        /// Extracts the associated icon, encodes it as PNG in memory and decodes that into a WPF
        /// image. Any exception yields null, so the element draws nothing instead of failing.
        /// </summary>
        private static ImageSource GetIcon(string path)
        {
            try
            {
                Bitmap bitmap = Icon.ExtractAssociatedIcon(path).ToBitmap();
                using (MemoryStream memory = new MemoryStream())
                {
                    bitmap.Save(memory, ImageFormat.Png);
                    // Rewinds the stream, because Save leaves the position at the end of the
                    // written PNG data.
                    memory.Position = 0;

                    BitmapImage bitmapimage = new BitmapImage();
                    bitmapimage.BeginInit();
                    // OnLoad makes EndInit read the whole stream now. Without it, decoding could
                    // happen after the using block has disposed the stream.
                    bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapimage.StreamSource = memory;
                    bitmapimage.EndInit();
                    return bitmapimage;
                }
            }
            catch
            {
                return null;
            }
        }

        private static void OnPathChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // A null or non-string new value fails this test, so the previously drawn image stays
            // in place.
            if (obj is AppIcon appIcon && e.NewValue is string path)
            {
                if (_iconCache.TryGetValue(path, out ImageSource cachedIcon))
                {
                    appIcon._imageSource = cachedIcon;
                }
                else
                {
                    appIcon._imageSource = GetIcon(path);
                    _iconCache.Add(path, appIcon._imageSource);
                }
            }
        }

        public static readonly DependencyProperty ApplicationPathProperty = DependencyProperty.Register(
            "ApplicationPath", typeof(string), typeof(AppIcon), new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPathChanged)));

        public string ApplicationPath
        {
            get => (string)GetValue(ApplicationPathProperty);
            set => SetValue(ApplicationPathProperty, value);
        }

        public AppIcon()
        {
            // Not hit-testable, so mouse input passes through to whatever lies beneath.
            IsHitTestVisible = false;
            Width = 16;
            Height = 16;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_imageSource != null)
            {
                // Stretches the image to the laid-out size, which is 16 by 16 unless Width or
                // Height are set otherwise.
                drawingContext.DrawImage(_imageSource, new Rect(RenderSize));
            }
        }
    }
}
