/*
 * WPF user control code-behind with no logic beyond the constructor, which calls
 * InitializeComponent to load the XAML-declared visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using SharedManagedTypes;
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelVisualEffects.xaml
    /// </summary>
    public partial class PropertiesPanelVisualEffects : UserControl
    {
        public PropertiesPanelVisualEffects()
        {
            InitializeComponent();
        }

    }
}
