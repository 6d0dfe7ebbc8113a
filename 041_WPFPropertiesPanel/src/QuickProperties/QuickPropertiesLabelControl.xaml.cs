/*
 * Code-behind for a WPF UserControl whose appearance is declared in XAML markup.
 */
#pragma warning disable
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties;

/// <summary>
/// QuickPropertiesLabelControl.xaml 的交互逻辑
/// </summary>
public partial class QuickPropertiesLabelControl : UserControl
{
	public QuickPropertiesLabelControl()
	{
		// Loads the markup and builds the control's child elements.
		this.InitializeComponent();
	}
}
