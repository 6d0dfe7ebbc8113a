namespace Selection.UI;

/// <summary>
/// Interaction logic for SelectionFreehandRegionControls.xaml
/// </summary>
public partial class SelectionFreehandRegionControls
{
	/// <summary>
	/// Loads the panel defined in its XAML file for this region mode.
	/// </summary>
	public SelectionFreehandRegionControls()
	{
		InitializeComponent();
	}
}
