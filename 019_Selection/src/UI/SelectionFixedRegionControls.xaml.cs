namespace Selection.UI;

/// <summary>
/// Interaction logic for SelectionFixedRegionControls.xaml
/// </summary>
public partial class SelectionFixedRegionControls
{
	/// <summary>
	/// Loads the panel defined in its XAML file for this region mode.
	/// </summary>
	public SelectionFixedRegionControls()
	{
		InitializeComponent();
	}
}
