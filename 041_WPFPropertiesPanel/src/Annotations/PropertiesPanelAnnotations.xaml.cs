/*
 * Code-behind that loads the annotations panel markup when it is constructed.
 */
using System.Windows;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelAnnotations
{
    public PropertiesPanelAnnotations()
    {
        InitializeComponent();
    }
}
