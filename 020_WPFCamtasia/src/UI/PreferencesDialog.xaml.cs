using System.Diagnostics.CodeAnalysis;
using System.Windows;

using WPFCamtasia.Preferences;

using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the main window for the Preferences Dialog
	/// This dialog is responsible for containing all of the various tabs, as well as holding the
	///  whole Cancel/OK capabilities
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialog
	{
		/// <summary>
		/// The default constructor
		/// It calls into the auto-generated handler to initialize the Content
		/// </summary>
		public PreferencesDialog()
		{
			// The handler is attached before InitializeComponent so an unload is never missed.
			this.Unloaded += PreferencesDialog_Unloaded;
			InitializeComponent();
		}

		/// <summary>
		/// Unloaded can fire more than once if the dialog is removed and re-added, so Dispose may
		/// run repeatedly; a ViewModel that is not a PreferencesViewModel makes this throw.
		/// </summary>
		private void PreferencesDialog_Unloaded(object sender, RoutedEventArgs e)
		{
			(ViewModel as PreferencesViewModel).Dispose();
		}
	}
}
