using System.Windows;
using System.Windows.Media;

namespace Selection;

/// <summary>
/// Carries the outline of a freehand selection, in screen pixels; the region is its bounds.
/// </summary>
public class SelectionFreehandEventArgs : SelectionEventArgs
{
    /// <summary>
    /// Creates the arguments for a freehand selection.
    /// </summary>
    /// <param name="selectedPoints">The outline's points in screen pixels.</param>
    public SelectionFreehandEventArgs(PointCollection selectedPoints)
        : base(selectedPoints.Aggregate(Rect.Empty, (bounds, point) => Rect.Union(bounds, point)))
    {
        SelectedPoints = selectedPoints;
    }

    /// <summary>
    /// Gets the outline's points in screen pixels.
    /// </summary>
    public PointCollection SelectedPoints { get; }
}
