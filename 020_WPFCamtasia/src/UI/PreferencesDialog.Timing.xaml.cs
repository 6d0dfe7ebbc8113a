using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using WPFCamtasia.ViewModel;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;

using WPFElementsRes.Properties;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Timing tab in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///  user deal with the timing preferences
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogTiming : UserControl
	{
		/// <summary>
		/// Each timing entry is shown through PreferencesDialogTimingItem; values come from
		/// PreferencesTimingViewModel, reloaded after a reset.
		/// </summary>
		public PreferencesDialogTiming()
		{
			InitializeComponent();
		}
	}
}
