using InteropDependencies;
using System.Collections.Generic;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// Used to facilitate updating the parameters for quizzes.
    /// </summary>
    public interface IQuizService
    {
        /// <summary>
        /// Adds a new quiz to the timeline at the given frame
        /// </summary>
        void AddQuizToTimeline(long frame);

        /// <summary>
        /// Assigns a quiz to the media at the given frame
        /// </summary>
        void AddQuizToMedia(long frame, ObjectId mediaId);

        /// <summary>
        /// Can a quiz be added to the given collection of <see cref="QuizViewModel"/>
        /// at the given frame.
        /// </summary>
        bool CanAddQuizAtFrame(IEnumerable<QuizViewModel> quizzes, long frame);

        /// <summary>
        /// Removes all quizzes from the timeline
        /// </summary>
        void RemoveAllQuizzes();

        /// <summary>
        /// Removes all quizzes on the active mixer
        /// </summary>
        void RemoveAllQuizzesOnActiveMixer();

        /// <summary>
        /// Shows the quiz of the provided parameter.
        /// </summary>
        void ShowQuiz(ParameterViewModel parameterViewModel);
    }
}
