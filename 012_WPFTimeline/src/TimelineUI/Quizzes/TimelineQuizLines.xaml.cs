/*
 * Code-behind for a user control with no members beyond its constructor. The constructor loads the
 * XAML content, which defines everything the control shows.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

#endregion // Using Directives


namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for TimelineQuizLines.xaml
    /// </summary>
    public partial class TimelineQuizLines : UserControl
    {
        public TimelineQuizLines()
        {
            InitializeComponent();
        }

    }
}
