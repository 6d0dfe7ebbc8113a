using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;


namespace WPFCamtasia.UI
{
	/// <summary>
	/// This is the Partners tab in the Preferences dialog.
	/// It's responsible for showing the various controls and such to let the
	///  user deal with the various partners preferences
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T",
		Justification = "WPF establishes required naming convention for partial classes")]
	public partial class PreferencesDialogPartners
	{
		/// <summary>
		/// Partner settings are driven entirely by PreferencesPartnersViewModel through bindings;
		/// this class only loads its markup.
		/// </summary>
		public PreferencesDialogPartners()
		{
			InitializeComponent();
		}
	}
}
