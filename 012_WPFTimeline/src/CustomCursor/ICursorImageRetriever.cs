/*
 * Fetches cursor bitmaps by filename-and-path pair; the same pair removes a cached image.
 */
using System.Windows.Media.Imaging;

namespace WPFTimeline.CustomCursor
{
    public interface ICursorImageRetriever
    {
        BitmapSource GetImage((string CursorFilename, string ImagePath) cursorFilenameImagePath);
        void RemoveImageFromCache((string CursorFilename, string ImagePath) cursorFilenameImagePath);
    }
}
