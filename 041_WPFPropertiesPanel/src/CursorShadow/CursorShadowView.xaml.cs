/*
 * Code-behind for the cursor shadow view; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorShadow;

public partial class CursorShadowView
{
    public CursorShadowView()
    {
        InitializeComponent();
    }
}
