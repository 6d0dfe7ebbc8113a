/*
 * Code-behind that loads the keystroke section markup when it is constructed.
 */
using System.Windows;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelKeystrokeSection
{
    public PropertiesPanelKeystrokeSection()
    {
        InitializeComponent();
    }
}
