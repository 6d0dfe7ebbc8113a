/*
 * Hosts the preferences dialog content and disposes its view model when the control unloads,
 * expecting ViewModel to be a PreferencesViewModel.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Preferences;

/// <summary>
/// Interaction logic for PreferencesDialog.xaml
/// </summary>
public partial class PreferencesDialog : ReusableDialogContent
{
	public PreferencesDialog()
	{
		Unloaded += PreferencesDialog_Unloaded;
		InitializeComponent();
	}

	private void PreferencesDialog_Unloaded(object sender, RoutedEventArgs e)
	{
		(ViewModel as PreferencesViewModel)!.Dispose();
	}
}
