using CodeGeneration;

using Selection.UI;

namespace Selection;

/// <summary>
/// Defines interface for <see cref="IScrollDetector"/>. Use for inter-process communication.
/// </summary>
[GenerateInteropInterface]
public interface IScrollDetectorWrapper
{
    /// <summary>
    /// Updates the window scroll direction.
    /// </summary>
    /// <param name="scrollDirections">Scroll direction to use.</param>
    void UpdateWindowScrollDirections(ScrollDirections scrollDirections);
}
