using CodeGeneration;

namespace Selection;

/// <summary>
/// Defines wrapper interface for <see cref="IScreenBitmap"/>. Used for inter-process communication.
/// </summary>
[GenerateInteropInterface]
public interface IScreenBitmapWrapper
{
    /// <summary>
    /// Refresh the bitmap of the screen.
    /// </summary>
    void RefreshCachedScreenBitmap();
}
