/*
 * StackPanel code-behind that loads the remix line section markup when it is constructed.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelRemixLineSection : StackPanel
{
    public PropertiesPanelRemixLineSection()
    {
        InitializeComponent();
    }
}
