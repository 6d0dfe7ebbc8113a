using System.Windows;

namespace Selection;

/// <summary>
/// Defines an interface for using point send back from the background process (ex. GetScreenRectFromPoint())
/// to generate data for use in the UI layer.
/// </summary>
public interface IScreenFinder
{
    /// <summary>Gets the screen rectangle from the provided point.</summary>
    /// <param name="pt">Point to check with screen rectangle.</param>
    /// <returns><see cref="Rect"/> of the screen in device pixels.</returns>
    Rect GetScreenRectFromPoint(Point pt);

    /// <summary>
    /// Gets Virtual Screen Width in pixels
    /// </summary>
    double VirtualScreenWidth { get; }

    /// <summary>
    /// Gets Virtual Screen Height in pixels
    /// </summary>
    double VirtualScreenHeight { get; }
}
