/*
 * Code-behind for the effect control; its constructor only loads the XAML markup.
 */
namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class EffectControl
    {
        public EffectControl()
        {
            InitializeComponent();
        }
    }
}
