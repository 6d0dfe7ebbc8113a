/*
 * Code-behind for a WPF UserControl that only loads its paired XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	/// <summary>
	/// Interaction logic for PropertiesPanelCursorEffects.xaml
	/// </summary>
	public partial class PropertiesPanelCursorEffects : UserControl
	{
		public PropertiesPanelCursorEffects()
		{
			// Instantiates the XAML-declared children; code touching them must run after this
			// line.
			this.InitializeComponent();
		}
	}
}
