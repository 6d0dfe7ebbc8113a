using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogTimingItem.xaml
/// </summary>
public partial class PreferencesDialogTimingItem : UserControl
{
	/// <summary>
	/// Code-behind for one timing row; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogTimingItem()
	{
		InitializeComponent();
	}
}
