/*
 * Declares loading a bitmap image from a file path and saving one to a path.
 */
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Services
{
    public interface IBitmapService
    {
        BitmapSource LoadBitmapFromFile(string filePath);

        void SaveBitmapToFile(BitmapSource bitmap, string filePath);
    }
}
