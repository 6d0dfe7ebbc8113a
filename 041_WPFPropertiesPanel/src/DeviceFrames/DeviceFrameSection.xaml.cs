using System.Windows.Controls;

namespace WPFPropertiesPanel.DeviceFrames
{
	/// <summary>
	/// Interaction logic for DeviceFrameSection.xaml
	/// </summary>
	public partial class DeviceFrameSection : UserControl
	{
        /// <summary>
        /// Holds only a menu; its contents are supplied elsewhere.
        /// </summary>
        public DeviceFrameSection()
		{
			InitializeComponent();
		}
	}
}
