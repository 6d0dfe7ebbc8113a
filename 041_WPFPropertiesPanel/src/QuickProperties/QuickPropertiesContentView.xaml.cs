/*
 * Code-behind for a WPF ScrollViewer that gets its scrollable content from XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesContentView.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesContentView : ScrollViewer
{
	public QuickPropertiesContentView()
	{
		// Builds the content tree from markup before the view is shown.
		this.InitializeComponent();
	}
}
