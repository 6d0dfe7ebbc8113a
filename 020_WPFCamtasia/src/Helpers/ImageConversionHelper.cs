/*
 * Converts a GDI+ Bitmap to a WPF BitmapSource by encoding it as JPEG in memory and decoding that;
 * null input returns null.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Helpers
{
    public static class ImageConversionHelper
    {
		public static BitmapSource GdiPlusBitmapToWpfBitmap(Bitmap source)
		{
			if (source == null)
				return null;

			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
                source.Save(ms, ImageFormat.Jpeg);

				BitmapImage img = new BitmapImage();
				img.BeginInit();
				// The image reads a separate stream over a copied byte array, not ms, which the
				// using block disposes on return.
				img.StreamSource = new MemoryStream(ms.ToArray());

                img.EndInit();

				return img;
			}
		}
        
    }
}
