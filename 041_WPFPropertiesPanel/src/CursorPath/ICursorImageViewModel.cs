/*
 * Describes one selectable cursor image: its bitmap, a read-only id built from package id and
 * cursor name, and a settable selection flag.
 */
using System.Windows.Media.Imaging;

namespace WPFPropertiesPanel.CursorPath
{
    public interface ICursorImageViewModel
    {
        BitmapSource ImageBitmap { get; }
        (string packageId, string cursorName) ImageId { get; }
        bool IsSelected { get; set; }
    }
}
