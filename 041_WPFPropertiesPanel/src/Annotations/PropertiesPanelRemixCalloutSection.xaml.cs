/*
 * StackPanel code-behind that loads the remix callout section markup when it is constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelRemixCalloutSection : StackPanel
{
    public PropertiesPanelRemixCalloutSection()
    {
        InitializeComponent();
    }
}
