/*
 * Code-behind for the spotlight effect section control; the constructor only builds the
 * XAML-defined layout through InitializeComponent, adding no other logic.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects;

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
