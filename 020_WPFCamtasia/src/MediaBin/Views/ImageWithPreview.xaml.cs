/*
 * Code-behind for a user control whose content comes from markup.
 */
using System.Windows.Controls;

namespace WPFCamtasia.MediaBin.Views
{
    public partial class ImageWithPreview : UserControl
    {
        public ImageWithPreview()
        {
            InitializeComponent();
        }
    }
}
