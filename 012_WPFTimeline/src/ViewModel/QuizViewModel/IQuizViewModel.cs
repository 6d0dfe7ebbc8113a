using WPFCommonFiles.DataTypes;

namespace WPFTimeline.ViewModel.QuizViewModel
{
    /// <summary>
    /// Quiz times are frames; GlobalTime is timeline-absolute and ParametricTime is relative to the
    /// owning media.
    /// </summary>
    public interface IQuizViewModel
    {
        void ForceKeyframeTimeUpdate(long keyframeTime);

        // How far from the owning media is this quiz?
        long ParametricTimeNoAdjust { get; }

        // Used to access owning media and to persist the quiz object
        ObjectId MediaId { get; }
        bool IsInVisibleRange { get; set; }

        bool IsTimelineParameter { get; }

        bool IsBlocked { get; set; }

        bool IsOnHiddenMedia { get; set; }

        /// <summary>
        /// Kept alongside ParametricTime; ForceKeyframeTimeUpdate resyncs the keyframe time.
        /// </summary>
        long GlobalTime { get; set; }

        bool IsSelected { get; set; }
        long ParametricTime { get; set; }
        string Text { get; set; }
        ObjectId QuizId { get; set; }
    }
}
