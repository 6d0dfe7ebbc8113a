/*
 * Code-behind for a user control that only loads its XAML-defined content through
 * InitializeComponent and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorHighlightSection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorHighlightSection : UserControl
    {
        public PropertiesPanelCursorHighlightSection()
        {
            InitializeComponent();
        }
    }
}
