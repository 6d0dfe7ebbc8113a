using System.Windows;

namespace Selection;

/// <summary>
/// Defines a type that can find windows in a given screen.
/// </summary>
public interface IWindowFinder
{
    /// <summary>
    /// Refreshes the list of windows.
    /// </summary>
    /// <param name="maxWindowDepthToSearch">Maximum number of windows to traverse in the parent chain.</param>
    void Refresh(int maxWindowDepthToSearch = 2);

    /// <summary>
    /// Gets the window (with handle) at the given point.
    /// </summary>
    /// <param name="pt">Point to search at (in pixels).</param>
    /// <returns><see cref="WindowInfo"/></returns>
    WindowInfo GetWindowAtPoint(Point pt);
}
