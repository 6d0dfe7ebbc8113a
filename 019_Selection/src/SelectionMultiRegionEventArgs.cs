using System.Windows;

namespace Selection;

/// <summary>
/// Carries the areas of a multi-region selection, in screen pixels; the region is their union.
/// </summary>
public class SelectionMultiRegionEventArgs : SelectionEventArgs
{
    /// <summary>
    /// Creates the arguments for a selection of several rectangles.
    /// </summary>
    /// <param name="selectedAreas">The selected rectangles in screen pixels.</param>
    public SelectionMultiRegionEventArgs(IList<Rect> selectedAreas)
        : base(selectedAreas.Aggregate(Rect.Empty, Rect.Union))
    {
        SelectedAreas = selectedAreas;
    }

    /// <summary>
    /// Gets the selected rectangles in screen pixels.
    /// </summary>
    public IList<Rect> SelectedAreas { get; }
}
