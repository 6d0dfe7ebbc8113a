/*
 * Code-behind for a WPF Grid whose rows, columns and child elements are declared in XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesPropertiesPanelHeaderControl.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesPropertiesPanelHeaderControl : Grid
{
	public QuickPropertiesPropertiesPanelHeaderControl()
	{
		// Builds those children when the grid is constructed.
		this.InitializeComponent();
	}
}
