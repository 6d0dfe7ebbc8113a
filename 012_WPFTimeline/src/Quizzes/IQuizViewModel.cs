using InteropDependencies;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    /// <summary>
    /// Contract for one quiz marker, placed either on the timeline itself or on a media item.
    /// </summary>
    public interface IQuizViewModel
    {
        /// <summary>
        /// The media the quiz is assigned to; only meaningful when the quiz is not a timeline quiz.
        /// </summary>
        ObjectId MediaId { get; }

        /// <summary>
        /// Identifies the quiz parameter; quiz managers look quizzes up by this id for selection,
        /// drag and removal.
        /// </summary>
        ObjectId ParameterId { get; }

        /// <summary>
        /// False if the quiz is out of the current visible window of the timeline.
        /// </summary>
        bool IsInVisibleRange { get; set; }

        /// <summary>
        /// Is this a timeline (not media) quiz.
        /// </summary>
        bool IsTimelineParameter { get; }

        /// <summary>
        /// True if the quiz is blocked from view on the media.
        /// </summary>
        bool IsBlocked { get; set; }

        /// <summary>
        /// Is the media hidden.
        /// </summary>
        bool IsOnHiddenMedia { get; set; }

        /// <summary>
        /// The frame on the timeline the quiz lives. 
        /// </summary>
        long GlobalFrame { get; set; }

        /// <summary>
        /// Is the quiz viewmodel selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// The parameterized frame of the quiz.
        /// </summary>
        long ParametricFrame { get; set; }

        /// <summary>
        /// The quiz text.
        /// </summary>
        string Text { get; set; }
    }
}
