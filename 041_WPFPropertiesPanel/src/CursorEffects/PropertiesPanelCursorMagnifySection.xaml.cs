/*
 * Code-behind whose constructor only calls InitializeComponent to load the control's XAML content;
 * no other logic lives here.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorMagnifySection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorMagnifySection : UserControl
    {
        public PropertiesPanelCursorMagnifySection()
        {
            InitializeComponent();
        }
    }
}
