using System.Diagnostics.CodeAnalysis;
using System.Windows;

using WPFCommonFiles.Shortcuts;


namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Shortcuts tab dialog in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///   user deal with the shortcuts
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogCustomizableShortcuts
	{
		/// <summary>
		/// Code-behind only builds the view; shortcut logic lives in
		/// PreferencesCustomizableShortcutsViewModel, set as the data context by the dialog.
		/// </summary>
		public PreferencesDialogCustomizableShortcuts()
		{
			InitializeComponent();
		}
	}
}
