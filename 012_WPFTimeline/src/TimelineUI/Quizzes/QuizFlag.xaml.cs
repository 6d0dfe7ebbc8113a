/*
 * Control derived from ParameterFlag whose constructor only loads its XAML, so all behavior comes
 * from the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for QuizFlag.xaml
    /// </summary>
    public partial class QuizFlag : WPFTimeline.CustomControls.ParameterFlag
    {
        public QuizFlag()
        {
            InitializeComponent();
        }
    }
}
