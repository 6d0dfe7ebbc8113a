using CodeGeneration;

namespace Selection;

/// <summary>
/// Provides a controller interface for the snapping selection to screen edge using the current screen as input.
/// </summary>
[GenerateInteropController]
public interface IScreenBitmapController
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
    /// Get the current bitmaps memory handle. This call does not release this handle.
    /// </summary>
    /// <returns>Current bitmaps memory handle or IntPtr.Zero if no bitmap is found.</returns>
    IntPtr GetCurrentBitmapHandle();
}
