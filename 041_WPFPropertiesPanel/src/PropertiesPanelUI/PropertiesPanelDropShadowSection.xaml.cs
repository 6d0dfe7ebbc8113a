/*
 * WPF UserControl code-behind that just loads its paired XAML layout at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelDropShadowSection.xaml
	/// </summary>
	public partial class PropertiesPanelDropShadowSection : UserControl
	{
		public PropertiesPanelDropShadowSection()
		{
			// Turns the XAML markup into live elements held as this control's content.
			this.InitializeComponent();
		}
	}
}
