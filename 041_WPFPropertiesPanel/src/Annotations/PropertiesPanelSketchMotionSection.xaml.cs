/*
 * Code-behind that loads the sketch motion section markup when it is constructed.
 */
using System.Windows;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelSketchMotionSection
{
    public PropertiesPanelSketchMotionSection()
    {
        InitializeComponent();
    }
}
