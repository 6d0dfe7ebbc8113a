using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogProject.xaml
/// </summary>
public partial class PreferencesDialogProject : UserControl
{
	/// <summary>
	/// Code-behind for the project page; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogProject()
	{
		InitializeComponent();
	}
}
