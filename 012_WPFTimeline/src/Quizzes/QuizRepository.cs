using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// Holds all of the quiz ViewModels. These overlap what the mixer holds, and also include invisible media quizzes.
    /// Note that contained quiz elements are used whether or not the quizzing mixer is currently active
    /// </summary>
    public class QuizRepository : IQuizRepository
    {
        /// <summary>
        /// The single source of both views below, so removing a quiz here drops it from every view
        /// and from GetQuizzesInContext.
        /// </summary>
        public ObservableCollection<QuizViewModel> AllQuizzes { get; } = new ObservableCollection<QuizViewModel>();

        readonly CollectionViewSource _mixerQuizzesSource;
        readonly CollectionViewSource _visibleQuizzesInMixerSource;

        public QuizRepository()
        {
            // Two separate sources over the same collection give two independent views, so filters
            // or sorting on one never affect the other.
            _mixerQuizzesSource = new CollectionViewSource { Source = AllQuizzes };
            MixerQuizzes = _mixerQuizzesSource.View;

            _visibleQuizzesInMixerSource = new CollectionViewSource { Source = AllQuizzes };
            VisibleQuizzesInMixer = _visibleQuizzesInMixerSource.View;
        }

        public ICollectionView MixerQuizzes { get; }

        public ICollectionView VisibleQuizzesInMixer { get; }

        public void ClearRepository()
        {
            AllQuizzes.Clear();
        }

        public void RefreshRepository()
        {
            // Views do not re-run filters when a quiz's own properties change, so callers refresh
            // after such edits.
            MixerQuizzes.Refresh();
            VisibleQuizzesInMixer.Refresh();
        }

        public IEnumerable<QuizViewModel> GetQuizzesInContext()
        {
            return VisibleQuizzesInMixer.Cast<QuizViewModel>();
        }
    }
}
