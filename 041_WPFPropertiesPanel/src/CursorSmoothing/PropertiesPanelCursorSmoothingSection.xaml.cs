/*
 * Code-behind for the cursor smoothing section control; its constructor only loads the XAML
 * content.
 */
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFPropertiesPanel.CursorSmoothing;

public partial class PropertiesPanelCursorSmoothingSection : UserControl
{
    public PropertiesPanelCursorSmoothingSection()
    {
        InitializeComponent();
    }
}
