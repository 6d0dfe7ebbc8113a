using System.Windows;

namespace Selection;

/// <summary>
/// A window that <see cref="IWindowFinder"/> found at a point.
/// </summary>
public class WindowInfo
{
    /// <summary>
    /// Gets or sets the window's rectangle in screen pixels.
    /// </summary>
    public Rect Rect { get; set; }
}
