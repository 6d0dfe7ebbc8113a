/*
 * Code-behind whose constructor only loads the panel's XAML-defined content.
 */
namespace WPFCamtasia.ToolPanel.Effects;

public partial class ToolPanelAudioEffect
{
    public ToolPanelAudioEffect()
    {
        InitializeComponent();
    }
}
