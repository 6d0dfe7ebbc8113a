using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SharedManagedTypes;
using WPFTimeline.Quizzes;

namespace WPFTimeline.TimelineUI.Quizzes
{
    /// <summary>
    /// Interaction logic for QuizFlag.xaml
    /// </summary>
    public partial class QuizFlag : WPFTimeline.CustomControls.ParameterFlag
    {
        /// <summary>
        /// Flag behaviour comes from ParameterFlag; this class supplies the quiz look and its drag.
        /// </summary>
        public QuizFlag()
        {
            InitializeComponent();
        }

        private QuizViewModel Quiz => DataContext as QuizViewModel;

        /// <summary>
        /// A press selects the quiz and starts its drag.
        /// </summary>
        private void OnDragStarted(object sender, DragStartedEventArgs e) => Quiz?.StartDrag();

        /// <summary>
        /// The quiz goes as many frames as the pointer moved from the flag, not before the start of
        /// the timeline or of its media.
        /// </summary>
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            var quiz = Quiz;
            if (quiz == null)
            {
                return;
            }

            long frame = Math.Max(0, quiz.ParametricFrame + (long)Math.Round(e.HorizontalChange / quiz.PixelsPerFrameProvider.PixelsPerFrame));
            quiz.Drag(TimeHelper.FrameToTimeUnits(frame, quiz.ProjectRatesProvider.DurationPerFrame));
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e) => Quiz?.EndDrag();

        /// <summary>
        /// A right click selects the quiz first, so that its menu acts on it.
        /// </summary>
        private void OnRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Quiz is { IsSelected: false } quiz)
            {
                quiz.SetIsSelected(true, false);
            }
        }
    }
}
