/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel.Effects
{
    /// <summary>
    /// Interaction logic for ToolPanelVisualEffect.xaml
    /// </summary>
    public partial class ToolPanelVisualEffect : UserControl
    {
        public ToolPanelVisualEffect()
        {
            InitializeComponent();
        }
    }
}
