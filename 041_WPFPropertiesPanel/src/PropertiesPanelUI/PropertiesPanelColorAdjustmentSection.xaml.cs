/*
 * WPF UserControl code-behind whose constructor only loads the matching XAML markup and nothing
 * else.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelColorAdjustmentSection.xaml
	/// </summary>
	public partial class PropertiesPanelColorAdjustmentSection : UserControl
	{
		public PropertiesPanelColorAdjustmentSection()
		{
			// Parses the XAML into this control's content before it can be shown or used.
			this.InitializeComponent();
		}
	}
}
