/*
 * Code-behind for the text panel user control. Its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelText.xaml
    /// </summary>
    public partial class PropertiesPanelText : UserControl
    {
        public PropertiesPanelText()
        {
            InitializeComponent();
        }
    }
}
