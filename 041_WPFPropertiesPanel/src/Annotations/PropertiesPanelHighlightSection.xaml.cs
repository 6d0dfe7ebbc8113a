/*
 * Code-behind that loads the highlight section markup when it is constructed.
 */
using System.Windows;

namespace WPFPropertiesPanel.Annotations;

public partial class PropertiesPanelHighlightSection
{
    public PropertiesPanelHighlightSection()
    {
        InitializeComponent();
    }
}
