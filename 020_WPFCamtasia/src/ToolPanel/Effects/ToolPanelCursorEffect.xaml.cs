namespace WPFCamtasia.ToolPanel.Effects;

/// <summary>
/// Interaction logic for ToolPanelCursorEffect.xaml
/// </summary>
public partial class ToolPanelCursorEffect
{
    /// <summary>
    /// InitializeComponent builds the three tab header grids before any code can use their names.
    /// </summary>
    public ToolPanelCursorEffect()
    {
        InitializeComponent();
    }
}
