/*
 * Code-behind for a WPF user control; its only logic is the constructor, which loads the control's
 * XAML-declared content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using SharedManagedTypes;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelSpotlightEffectSection.xaml
    /// </summary>
    public partial class PropertiesPanelSpotlightEffectSection : UserControl
    {
        public PropertiesPanelSpotlightEffectSection()
        {
            InitializeComponent();
        }
    }
}
