/*
 * Loads, checks for and recovers a BitmapImage thumbnail by folder path.
 */
using System.Windows.Media.Imaging;

namespace WPFCamtasia.Library
{
    public interface ILibraryThumbnailLoader
    {
        BitmapImage LoadThumbnail(string folderPath);
        bool HasThumbnailFile(string folderPath);
        void RecoverThumbnail(string folderPath);
    }
}
