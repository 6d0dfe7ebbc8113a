/*
 * WPF user control code-behind whose constructor does nothing but load the content declared in its
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelTransitions.xaml
    /// </summary>
    public partial class PropertiesPanelTransitions : UserControl
    {
        public PropertiesPanelTransitions()
        {
            InitializeComponent();

        }
    }
}
