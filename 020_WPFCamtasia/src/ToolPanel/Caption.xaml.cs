using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;

namespace WPFCamtasia.ToolPanel
{
	public partial class Caption
	{
		/// <summary>
		/// Builds the tree declared in Caption.xaml, including its visual state groups.
		/// </summary>
		public Caption()
		{
			InitializeComponent();
		}
	}
}
