/*
 * Code-behind for a WPF Grid whose child elements and layout come from its XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesCalloutControlGrid.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesCalloutControlGrid : Grid
{
	public QuickPropertiesCalloutControlGrid()
	{
		// Loads the markup, so named children are set only after this call.
		this.InitializeComponent();
	}
}
