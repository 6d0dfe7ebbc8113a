namespace Selection.UI;

/// <summary>
/// Interaction logic for SelectionAutodetectRegionControls.xaml
/// </summary>
public partial class SelectionAutodetectRegionControls
{
	/// <summary>
	/// Loads the panel defined in its XAML file for this region mode.
	/// </summary>
	public SelectionAutodetectRegionControls()
	{
		InitializeComponent();
	}
}
