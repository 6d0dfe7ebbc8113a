using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;


using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Troubleshooting/Advanced tab in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///   user deal with the advanced preferences
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogAdvanced
	{
		/// <summary>
		/// All behaviour for the render library, temporary data folder and proxy auto-delete
		/// controls comes from bindings to PreferencesAdvancedViewModel.
		/// </summary>
		public PreferencesDialogAdvanced()
		{
			InitializeComponent();
		}
	}
}
