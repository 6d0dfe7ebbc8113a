/*
 * Code-behind for a user control that adds no members of its own; its constructor only loads the
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for MediaQuizTray.xaml
    /// </summary>
    public partial class MediaQuizTray : UserControl
    {
        public MediaQuizTray()
        {
            InitializeComponent();
        }
    }
}
