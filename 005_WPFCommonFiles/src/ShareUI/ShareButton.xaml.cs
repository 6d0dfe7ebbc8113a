/*
 * Code-behind for a toggle button whose look is defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.ShareUI
{
	public partial class ShareButton : ToggleButton
	{
		public ShareButton()
		{
			InitializeComponent();
		}
	}
}
