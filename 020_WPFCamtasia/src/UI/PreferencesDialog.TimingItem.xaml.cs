using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;


namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is a single item of the Timing tab in the Preferences dialog.
	/// It's responsible for showing the controls to let the user customize
	///  the duration of an effect
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogTimingItem : UserControl
	{
		/// <summary>
		/// One item per effect duration; its DurationBox value is bound, so no parsing or checks
		/// run in this class.
		/// </summary>
		public PreferencesDialogTimingItem()
		{
			InitializeComponent();
		}
	}
}
