/*
 * Code-behind for a WPF Grid whose visual content is declared in XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesEmptyContentView.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesEmptyContentView : Grid
{
	public QuickPropertiesEmptyContentView()
	{
		// Must run first so the markup's elements are attached.
		this.InitializeComponent();
	}
}
