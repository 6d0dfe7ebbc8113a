/*
 * Code-behind for the quiz tray user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Quizzes
{
    public partial class TimelineQuizTray : UserControl
    {
        public TimelineQuizTray()
        {
            InitializeComponent();
        }
    }
}
