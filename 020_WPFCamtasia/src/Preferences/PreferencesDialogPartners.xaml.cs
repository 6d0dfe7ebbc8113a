using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogPartners.xaml
/// </summary>
public partial class PreferencesDialogPartners : UserControl
{
	/// <summary>
	/// Code-behind for the partners page; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogPartners()
	{
		InitializeComponent();
	}
}
