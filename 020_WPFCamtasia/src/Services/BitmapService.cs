/*
 * Loads images from disk into fully decoded bitmaps and saves bitmaps to disk as PNG.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Services
{
    public class BitmapService : IBitmapService
    {
        public BitmapSource LoadBitmapFromFile(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad decodes the whole image during EndInit, so the returned bitmap is still
                // usable after the using block closes the stream.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                return bitmap;
            }
        }

        public void SaveBitmapToFile(BitmapSource bitmap, string filePath)
        {
            // Creates any missing parent folders first; FileMode.Create then overwrites an
            // existing file.
            Directory.CreateDirectory(Directory.GetParent(filePath).FullName);

            using (FileStream outStream = new FileStream(filePath, FileMode.Create))
            {
                var encoder = new PngBitmapEncoder { Frames = { BitmapFrame.Create(bitmap) } };
                encoder.Save(outStream);
            }
        }
    }
}
