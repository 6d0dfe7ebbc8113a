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
		/// The view is defined only in XAML and holds a single URL text box.
		/// </summary>
		public SmartPlayerControllerControl()
		{
			InitializeComponent();
		}
	}
}
