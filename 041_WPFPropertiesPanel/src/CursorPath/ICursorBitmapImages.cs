/*
 * Declares a store of cursor bitmaps keyed by pack name plus cursor name. It can add, remove or
 * fetch a single image, list a pack's images as name-and-bitmap pairs, and refresh the custom and
 * recorded packs.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace WPFPropertiesPanel.CursorPath
{
    public interface ICursorBitmapImages
    {
        void RemoveCursor(string cursorImagePackName, string cursorName);
        void AddCursor(string cursorImagePackName, string cursorName, BitmapSource bitmap);
        BitmapSource GetCursorBitmap(string cursorImagePackName, string cursorName);
        IList<(string cursorName, BitmapSource bitmap)> GetAllImages(string cursorImagePackName);
        void RefreshCustomAndRecordedCursors();
    }
}
