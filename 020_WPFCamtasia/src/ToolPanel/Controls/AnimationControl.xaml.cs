/*
 * Code-behind for the animation control; its constructor only loads the XAML markup.
 */
namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class AnimationControl
    {
        public AnimationControl()
        {
            InitializeComponent();
        }
    }
}
