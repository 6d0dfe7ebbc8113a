using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for MixerQuizTray.xaml
    /// </summary>
    public partial class MixerQuizTray : UserControl
    {
        /// <summary>
        /// Mixer-side quiz tray, defined entirely in the XAML.
        /// </summary>
        public MixerQuizTray()
        {
            InitializeComponent();
        }
    }
}
