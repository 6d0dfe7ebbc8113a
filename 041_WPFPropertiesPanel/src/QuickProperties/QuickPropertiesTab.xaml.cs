/*
 * Code-behind for a WPF Grid whose layout comes from XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesTab.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesTab : Grid
{
	public QuickPropertiesTab()
	{
		// Loads the markup so the grid holds its children.
		this.InitializeComponent();
	}
}
