using System.Windows.Controls;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogTiming.xaml
/// </summary>
public partial class PreferencesDialogTiming : UserControl
{
	/// <summary>
	/// Code-behind for the timing page; behaviour lives in XAML.
	/// </summary>
	public PreferencesDialogTiming()
	{
		InitializeComponent();
	}
}
