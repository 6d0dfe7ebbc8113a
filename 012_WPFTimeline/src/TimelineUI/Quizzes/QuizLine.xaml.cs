using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for QuizLine.xaml
    /// </summary>
    public partial class QuizLine : UserControl
    {
        /// <summary>
        /// Marker line for a single quiz point, declared in the XAML.
        /// </summary>
        public QuizLine()
        {
            InitializeComponent();
        }
    }
}
