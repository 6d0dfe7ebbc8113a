/*
 * Code-behind for a Grid whose layout is defined in its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.ShareUI
{
	public partial class ShareDestination : Grid
	{
		public ShareDestination()
		{
			InitializeComponent();
		}
	}
}
