/*
 * Code-behind for a WPF Grid whose text-bearing children are declared in XAML markup.
 */
#pragma warning disable
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesTextControl.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesTextControl : Grid
{
	public QuickPropertiesTextControl()
	{
		// Builds the element tree from markup before any use.
		this.InitializeComponent();
	}
}
