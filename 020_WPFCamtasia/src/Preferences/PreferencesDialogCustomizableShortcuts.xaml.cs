/*
 * Code-behind for a grid whose content comes wholly from its XAML; the constructor only loads that
 * markup.
 */
using System.Windows.Controls;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialogCustomizableShortcuts.xaml
/// </summary>
public partial class PreferencesDialogCustomizableShortcuts : Grid
{
	public PreferencesDialogCustomizableShortcuts()
	{
		InitializeComponent();
	}
}
