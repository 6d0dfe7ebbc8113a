/*
 * Code-behind that loads the spotlight section markup when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelSpotlightSection
{
    public PropertiesPanelSpotlightSection()
    {
        InitializeComponent();
    }
}
