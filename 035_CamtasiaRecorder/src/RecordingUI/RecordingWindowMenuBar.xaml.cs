using System.Windows.Controls;

namespace CamtasiaRecorder.RecordingUI
{
    // UI portion of the menus.
    public partial class RecordingWindowMenuBar : UserControl
    {
        /// <summary>
        /// Holds only the visual layout; the menu's behaviour comes from its data context.
        /// </summary>
        public RecordingWindowMenuBar()
        {
            InitializeComponent();
        }
    }
}
