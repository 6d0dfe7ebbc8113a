/*
 * Code-behind for a Grid whose constructor loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.RevMedia;
public partial class PropertiesPanelRevMedia : Grid
{
    public PropertiesPanelRevMedia()
    {
        InitializeComponent();
    }
}
