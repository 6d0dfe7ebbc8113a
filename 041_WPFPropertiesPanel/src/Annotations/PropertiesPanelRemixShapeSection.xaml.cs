/*
 * StackPanel code-behind that loads the remix shape section markup when it is constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelRemixShapeSection : StackPanel
{
    public PropertiesPanelRemixShapeSection()
    {
        InitializeComponent();
    }
}
