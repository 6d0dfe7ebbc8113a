using System.Windows;
using ObsaDex.WinForms;

namespace Selection;

/// <summary>
/// Finds the screens' geometry from the screens Windows reports, in pixels.
/// </summary>
public class ScreenFinder : IScreenFinder
{
    /// <summary>
    /// The screen that holds the point, or the whole virtual screen when none does.
    /// </summary>
    public Rect GetScreenRectFromPoint(Point pt)
    {
        foreach (var bounds in ScreenHelper.GetScreenBounds())
        {
            if (bounds.Contains(pt))
            {
                return bounds;
            }
        }

        return VirtualScreen;
    }

    public double VirtualScreenWidth => VirtualScreen.Width;

    public double VirtualScreenHeight => VirtualScreen.Height;

    /// <summary>
    /// The rectangle that holds every screen.
    /// </summary>
    internal static Rect VirtualScreen => ScreenHelper.GetScreenBounds().Aggregate(Rect.Empty, Rect.Union);
}
