using System.Windows;
using System.Windows.Media.Imaging;

namespace Selection;

/// <summary>
/// Defines an interface for snapping selection to screen edge using the current screen as input.
/// </summary>
public interface IScreenBitmap
{
    /// <summary>
    /// Refreshes the bitmap.
    /// </summary>
    void RefreshBitmap();

    /// <summary>
    /// Destroys the bitmap.
    /// </summary>
    void DestroyBitmap();

    /// <summary>
    /// Gets the values of the current screen bitmap.
    /// </summary>
    BitmapSource GetCurrentBitmap();

    /// <summary>
    /// Invokes garbage collection to cleanup native objects.
    /// </summary>
    void GarbageCollect();
}
