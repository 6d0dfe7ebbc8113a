using InteropDependencies;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// Handles events originating from the UI or originating from 
    /// the <see cref="IQuizRepository"/>.
    /// </summary>
    public interface IQuizManager
    {
        /// <summary>
        /// Represents the rightmost quiz offset in pixels as it relates to 
        /// the timeline and the media content quizzes.
        /// </summary>
        double RightmostQuizPixelOffset { get; }

        /// <summary>
        /// Provides an <see cref="ICommand"/> that adds a quiz to a media's assigned context. This may be the mixer or media.
        /// </summary>
        ICommand AddQuizToSelectedMediaCommand { get; }

        /// <summary>
        /// Provides an <see cref="ICommand"/> that removes any <see cref="IQuizViewModel"/> on a mixer that have their
        /// IsSelected property set.
        /// </summary>
        ICommand RemoveSelectedQuizzesCommand { get; }


        /// <summary>
        /// Provides an <see cref="ICommand"/> that removes all <see cref="IQuizViewModel"/> on a mixer.
        /// </summary>
        ICommand RemoveAllQuizzesCommand { get; }

        /// <summary>
        /// Provides an <see cref="ICommand"/> which removes all
        /// quizzes from any media that has the IsSelected set to <c>true</c>
        /// </summary>
        ICommand RemoveAllQuizzesFromSelectedMediaCommand { get; }

        /// <summary>
        /// Adds a new quiz onto the mixer at the given global time in pixels.
        /// </summary>
        void AddQuizToMixer(double globalTimeInPixels);

        /// <summary>
        /// Gets the quizzes for the media required, typically called
        /// when viewing the media content
        /// </summary>
        ObservableCollection<IQuizViewModel> GetQuizzesForMediaId(ObjectId mediaId);

        /// <summary>
        /// Assigns a quiz to the media at the offset provided.
        /// </summary>
        void AddQuizToMedia(double relativePixelOffset, IMediaViewModel mediaViewModel);

        /// <summary>
        /// Updates the quiz visibility for the timeline based off its placement on the media
        /// </summary>
        void UpdateQuizzesForMedia(IMediaViewModel media);

        ///<summary>
        ///Loops through all quizzes and checks if each is blocked or not.
        ///</summary>
        void UpdateBlockedQuizzes();

        /// <summary>
        /// Iterates through each <see cref="IQuizViewModel"/> in the  <see cref="IQuizRepository.AllQuizzes"/> 
        /// where <see cref="IQuizViewModel.IsSelected"/> is <c>true</c>.
        /// </summary>
        /// <returns><see cref="IQuizViewModel"/></returns>
        IEnumerable<IQuizViewModel> SelectedQuizzes();

        /// <summary>
        /// Iterates through each <see cref="IQuizViewModel"/> in the  <see cref="IQuizRepository.AllQuizzes"/> 
        /// on the current editable media and on the timeline.
        /// </summary>
        /// <returns><see cref="IQuizViewModel"/></returns>
        IEnumerable<IQuizViewModel> QuizzesOnEditableMediaAndTimeline();

        /// <summary>
        /// Iterates through each <see cref="IQuizViewModel"/> in the  <see cref="IQuizRepository.AllQuizzes"/> 
        /// where <see cref="IQuizViewModel.MediaId"/> matches the Id of the current editable media.
        /// </summary>
        /// <returns><see cref="IQuizViewModel"/></returns>
        IEnumerable<IQuizViewModel> QuizzesOnEditableMedia();

        /// <summary>
        /// Drag on media management
        /// </summary>
        void QuizDragOnMedia(ObjectId mediaId, ObjectId parameterId, long newTime);

        /// <summary>
        /// Selects a quiz on media.
        /// </summary>
        void SelectQuiz(ObjectId mediaId, ObjectId parameterId, bool selected, bool multiple);

        /// <summary>
        /// Selects a quiz on the timeline.
        /// </summary>
        void SelectQuiz(ObjectId parameterId, bool selected, bool multiple);

        /// <summary>
        /// Removes the quiz from the timeline
        /// </summary>
        void RemoveQuizFromTimeline(ObjectId parameterId);

        /// <summary>
        /// Removes a quiz assigned to media
        /// </summary>
        void RemoveQuizFromMedia(ObjectId mediaId, ObjectId parameterId);

        /// <summary>
        /// Drag on timeline management
        /// </summary>
        void QuizDragOnTimeline(ObjectId parameterId, long newTime);

        /// <summary>
        /// Drag on timeline management
        /// </summary>
        void EndQuizDragOnTimeline(ObjectId parameterId);

        /// <summary>
        /// Drag on timeline management
        /// </summary>
        void StartQuizDragOnTimeline(ObjectId parameterId);

        /// <summary>
        /// Clear Selection calls for any media/timeline quizzes
        /// that have IsSelected as true to be set to false
        /// </summary>
        void ClearQuizSelection();

    }
}
