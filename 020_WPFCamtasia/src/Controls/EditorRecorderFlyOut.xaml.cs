/*
 * Code-behind for a user control whose content is defined entirely in XAML.
 */
using System.Windows.Controls;

namespace WPFCamtasia.Controls
{
    public partial class EditorRecorderFlyOut : UserControl
    {
        public EditorRecorderFlyOut()
        {
            InitializeComponent();
        }
    }
}
