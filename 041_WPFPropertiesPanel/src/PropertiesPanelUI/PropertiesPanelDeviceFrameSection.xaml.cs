/*
 * Code-behind for the device frame section of the properties panel. Its constructor only loads the
 * XAML content through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows;
using WPFCommonFiles.ViewModel;

#pragma warning disable 1591

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelDeviceFrameSection
	{
		public PropertiesPanelDeviceFrameSection()
		{
			InitializeComponent();
		}
	}
}
