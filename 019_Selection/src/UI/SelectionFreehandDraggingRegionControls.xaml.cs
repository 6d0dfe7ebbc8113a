namespace Selection.UI;

/// <summary>
/// Interaction logic for SelectionFreehandDraggingRegionControls.xaml
/// </summary>
public partial class SelectionFreehandDraggingRegionControls
{
	/// <summary>
	/// Loads the panel defined in its XAML file for this region mode.
	/// </summary>
	public SelectionFreehandDraggingRegionControls()
	{
		InitializeComponent();
	}
}
