/*
 * Code-behind for a WPF UserControl; its only work is loading the paired XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelClipSpeed.xaml
    /// </summary>
    public partial class PropertiesPanelClipSpeed : UserControl
    {
        public PropertiesPanelClipSpeed()
        {
            // Loads the compiled XAML, creating child elements and wiring any declared event
            // handlers.
            this.InitializeComponent();
        }
    }
}
