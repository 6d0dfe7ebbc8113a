namespace Selection.UI;

/// <summary>
/// Controls shown for multiple selection regions.
/// </summary>
public partial class SelectionMultiRegionControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionMultiRegionControls"/> class.
    /// </summary>
    public SelectionMultiRegionControls()
    {
        // Loads the markup that creates the background canvas and the crosshairs child.
        InitializeComponent();
    }
}
