using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for EditorLockedOverlay.xaml
    /// </summary>
    public partial class EditorLockedOverlay : UserControl
    {
        /// <summary>
        /// Overlay shown over the editor when it is locked; all behavior is in its XAML.
        /// </summary>
        public EditorLockedOverlay()
        {
            InitializeComponent();
        }
    }
}
