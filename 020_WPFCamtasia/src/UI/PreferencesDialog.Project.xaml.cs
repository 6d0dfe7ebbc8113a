using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;


namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Project tab in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///  user deal with the project preferences
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogProject
	{
		/// <summary>
		/// Project settings such as canvas size and loudness normalization are bound to
		/// PreferencesProjectViewModel; nothing is handled here.
		/// </summary>
		public PreferencesDialogProject()
		{
			InitializeComponent();
		}
	}
}
