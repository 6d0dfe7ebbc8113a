/*
 * Code-behind that loads the blur section markup when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelBlurSection
{
    public PropertiesPanelBlurSection()
    {
        InitializeComponent();
    }
}
