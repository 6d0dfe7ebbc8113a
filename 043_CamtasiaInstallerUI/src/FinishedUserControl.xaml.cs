using System.Windows.Controls;

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// Interaction logic for FinishedUserControl.xaml
    /// </summary>
    public partial class FinishedUserControl : UserControl
    {
        /// <summary>
        /// The markup holds only an empty grid, so this control shows nothing of its own.
        /// </summary>
        public FinishedUserControl()
        {
            InitializeComponent();
        }
    }
}
