using System.Windows.Controls;

namespace WPFCamtasia.InProductMessaging
{
	/// <summary>
	/// The in-product message under the main window's header, with its dismiss button.
	/// </summary>
	public partial class SubHeaderNotificationControl : UserControl
	{
		public SubHeaderNotificationControl()
		{
			InitializeComponent();
		}
	}
}
