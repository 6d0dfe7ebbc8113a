using Selection.UI;

namespace Selection;

/// <summary>
/// Defines an interface for detecting scroll directions in a window.
/// </summary>
public interface IScrollDetector
{
    /// <summary>
    /// Determines if the window belonging to the passed handle has scroll bars.
    /// </summary>
    /// <param name="hWnd">Window to test.</param>
    Task<ScrollDirections> GetWindowScrollDirectionsAsync(IntPtr hWnd);
}
