using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.ComponentModel;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// An interface for interacting with a <see cref="QuizViewModel"/> repository.
    /// </summary>
    public interface IQuizRepository
    {
        /// <summary>
        /// Represents a collection of <see cref="QuizViewModel"/>. This is a container,
        /// visibility is determined separately.
        /// </summary>
        ObservableCollection<QuizViewModel> AllQuizzes { get; }

        /// <summary>
        /// A collection view of <see cref="AllQuizzes"/> on the mixer.
        /// </summary>
        ICollectionView MixerQuizzes { get; }

        /// <summary>
        /// A collection view of <see cref="AllQuizzes"/> that are visible in the mixer.
        /// </summary>
        ICollectionView VisibleQuizzesInMixer { get; }

        /// <summary>
        /// Gets the quizzes of the current context.
        /// </summary>
        IEnumerable<QuizViewModel> GetQuizzesInContext();

        /// <summary>
        /// Removes all <see cref="QuizViewModel"/> from the <see cref="AllQuizzes"/>.
        /// </summary>
        void ClearRepository();

        /// <summary>
        /// Refreshes the repository.
        /// </summary>
        void RefreshRepository();
    }
}
