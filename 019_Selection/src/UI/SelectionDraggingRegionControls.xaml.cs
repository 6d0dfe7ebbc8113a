namespace Selection.UI;

/// <summary>
/// Interaction logic for SelectionDraggingRegionControls.xaml
/// </summary>
public partial class SelectionDraggingRegionControls
{
	/// <summary>
	/// Loads the panel defined in its XAML file for this region mode.
	/// </summary>
	public SelectionDraggingRegionControls()
	{
		InitializeComponent();
	}
}
