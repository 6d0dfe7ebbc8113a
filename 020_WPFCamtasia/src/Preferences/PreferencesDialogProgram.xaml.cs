using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogProgram.xaml
/// </summary>
public partial class PreferencesDialogProgram : Grid
{
	/// <summary>
	/// Code-behind for the program page; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogProgram()
	{
		InitializeComponent();
	}
}
