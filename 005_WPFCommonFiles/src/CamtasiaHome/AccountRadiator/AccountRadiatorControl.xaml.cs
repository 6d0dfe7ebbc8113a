using System.Windows.Controls;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
	/// <summary>
	/// Interaction logic for AccountRadiatorControl.xaml
	/// </summary>
	public partial class AccountRadiatorControl : UserControl
	{
		/// <summary>
		/// Loads the XAML that stacks account state, plan, web view and license info presenters.
		/// </summary>
		public AccountRadiatorControl()
		{
			InitializeComponent();
		}
	}
}
