using System.Windows.Media.Imaging;

namespace WPFTimeline.CustomCursor
{
    public interface ICursorImageRetriever
    {
        /// <summary>
        /// Images are keyed by the (string, string) tuple, and RemoveImageFromCache evicts that
        /// key.
        /// </summary>
        BitmapSource GetImage((string, string) cursorFilenameImagePath);
        void RemoveImageFromCache((string, string) cursorFilenameImagePath);
    }
}
