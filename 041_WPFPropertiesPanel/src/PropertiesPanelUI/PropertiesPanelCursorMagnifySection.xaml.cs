/*
 * WPF UserControl code-behind with no logic of its own beyond loading the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelCursorMagnifySection.xaml
    /// </summary>
    public partial class PropertiesPanelCursorMagnifySection : UserControl
    {
        public PropertiesPanelCursorMagnifySection()
        {
            // Loads the XAML definition, populating this control's content and any named element
            // fields.
            this.InitializeComponent();
        }
    }
}
