using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogAdvanced.xaml
/// </summary>
public partial class PreferencesDialogAdvanced : UserControl
{
	/// <summary>
	/// Code-behind for the advanced page; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogAdvanced()
	{
		InitializeComponent();
	}
}
