using System.Windows;

namespace Selection;

/// <summary>
/// Carries the region that a selection chose, in screen pixels.
/// </summary>
public class SelectionEventArgs : EventArgs
{
    /// <summary>
    /// Creates the arguments for a selection of one rectangle.
    /// </summary>
    /// <param name="selectedRegion">The selected rectangle in screen pixels.</param>
    public SelectionEventArgs(Rect selectedRegion)
    {
        SelectedRegion = selectedRegion;
    }

    /// <summary>
    /// Gets the selected rectangle in screen pixels.
    /// </summary>
    public Rect SelectedRegion { get; }
}
