namespace Selection.UI;

/// <summary>
/// Controls shown while dragging multiple selection regions.
/// </summary>
public partial class SelectionMultiDraggingRegionControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionMultiDraggingRegionControls"/> class.
    /// </summary>
    public SelectionMultiDraggingRegionControls()
    {
        // Loads the empty markup; the control adds no behavior beyond its XAML definition.
        InitializeComponent();
    }
}
