using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    /// <summary>
    /// Interaction logic for SmartPlayerControllerControl.xaml
    /// </summary>
    public partial class SmartPlayerControllerControl : UserControl
    {
		/// <summary>
		/// The view is defined only in XAML: the theme, the after-video choice and URL, the start thumbnail.
		/// </summary>
		public SmartPlayerControllerControl()
		{
			InitializeComponent();
		}
	}
}
