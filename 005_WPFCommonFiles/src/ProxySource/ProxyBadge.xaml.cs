using System.Windows.Controls;

namespace WPFCommonFiles.ProxySource
{
	/// <summary>
	/// Interaction logic for ProxyBadge.xaml
	/// </summary>
	public partial class ProxyBadge : UserControl
	{
		/// <summary>
		/// Plain badge control with no code-behind logic.
		/// </summary>
		public ProxyBadge()
		{
			this.InitializeComponent();
		}
	}
}
