using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Program tab in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///  user deal with the basic preferences
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogProgram : UserControl
	{
		/// <summary>
		/// The checkboxes, autosave box and folder button are bound to PreferencesProgramViewModel;
		/// this constructor only loads the markup.
		/// </summary>
		public PreferencesDialogProgram()
		{
			InitializeComponent();
		}
	}
}
