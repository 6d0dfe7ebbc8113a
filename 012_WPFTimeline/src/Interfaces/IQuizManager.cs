/*
 * Contract for managing quizzes: the full collection, lookup by media id, and adding a quiz at a
 * snapped pixel offset on a media. It also covers a ghost preview whose global time changes are
 * announced through GhostQuizGlobalTimeChanged. Commands add quizzes to the timeline, by shortcut,
 * or to the selected media.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.QuizViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces
{
    public interface IQuizManager
    {
        event EventHandler GhostQuizGlobalTimeChanged;
        ObservableCollection<IQuizViewModel> AllQuizzes { get; set; }
        long GhostQuizGlobalTime { get; }
        bool ShouldShowGhostMediaQuiz { get; set; }

        ObservableCollection<IQuizViewModel> GetQuizzesForMediaId(ObjectId mediaId);
        void AddQuizToMediaWithSnapping(double relativePixelOffset, IMediaViewModel mediaVM);
        void UpdateQuizzesForMedia(IMediaViewModel media);
        void SetGhostMediaQuizGlobalTime(double relativePixelOffset, IMediaViewModel mediaVM);
        void UpdateBlockedQuizzes();

        ICommand AddQuizToTimelineCommand { get; }
        ICommand AddQuizWithShortcutCommand { get; }
        ICommand AddQuizToSelectedMediaCommand { get; }
    }
}
