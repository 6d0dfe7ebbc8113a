/*
 * Code-behind that only loads the control's XAML markup; its behaviour comes from
 * PreviewThumbnailControlBase.
 */
using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel.Controls
{
    /// <summary>
    /// Interaction logic for TransitionControl.xaml
    /// </summary>
    public partial class TransitionControl : PreviewThumbnailControlBase
    {
        public TransitionControl()
        {
            InitializeComponent();
        }
    }
}
