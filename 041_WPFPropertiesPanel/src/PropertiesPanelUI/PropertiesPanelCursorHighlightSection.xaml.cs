/*
 * Code-behind for a WPF UserControl section; construction loads its XAML and adds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorHighlightSection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorHighlightSection : UserControl
    {
        public PropertiesPanelCursorHighlightSection()
        {
            // Creates the elements declared in the XAML, leaving named fields null until this
            // returns.
            this.InitializeComponent();
        }
    }
}
