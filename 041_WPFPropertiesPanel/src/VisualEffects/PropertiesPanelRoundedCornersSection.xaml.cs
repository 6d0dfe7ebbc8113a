/*
 * Code-behind for the rounded-corners section control; the constructor only builds the
 * XAML-defined layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects;

/// <summary>
/// Interaction logic for PropertiesPanelRoundedCornersSection.xaml
/// </summary>
public partial class PropertiesPanelRoundedCornersSection : UserControl
{
    public PropertiesPanelRoundedCornersSection()
    {
        InitializeComponent();
    }
}
