using CodeGeneration;

namespace Selection;

/// <summary>
/// Defines wrapper interface for <see cref="ScreenBitmap"/>. Used for inter-process communication.
/// </summary>
[GenerateInteropInterface]
public interface IVideoMemoryInvalidateCacheWrapper
{
    /// <summary>
    /// Invalidate screen bitmap cache.
    /// </summary>
    void InvalidateCache();
}
