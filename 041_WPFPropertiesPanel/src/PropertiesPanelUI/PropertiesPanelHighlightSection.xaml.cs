/*
 * Code-behind for a XAML-defined user control; construction only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelHighlightSection.xaml
    /// </summary>
    public partial class PropertiesPanelHighlightSection : UserControl
    {
        public PropertiesPanelHighlightSection()
        {
            // Without this call the control renders nothing.
            InitializeComponent();
        }
    }
}
