using InteropDependencies;
using InteropDependencies.Timeline;
using System;
using System.Windows.Input;
using WPFCommonFiles;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// Represents the sequence of media each containing media.
    /// </summary>
    public interface ITimelineViewModel
    {
        /// <summary>
        /// Raised when media is added.
        /// </summary>
        event EventHandler<MediaEventArgs> MediaAdded;
        /// <summary>
        /// Raised when media is removed.
        /// </summary>
        event EventHandler<MediaEventArgs> MediaRemoved;

        /// <summary>
        /// Zooms the timeline horizontally to fit, if needed.
        /// </summary>
        void HorizontalZoomToFitIfNeeded();

        /// <summary>
        /// Moves the playhead to the start of the viewport, if necessary.
        /// </summary>
        void MovePlayheadToViewPortStartIfNecessary();

        /// <summary>
        /// Shows the popup telling that an effect or behavior was added.
        /// </summary>
        /// <param name="isBehavior">true if it is a behavior, false if it is an effect</param>
        void ShowEffectAddedPopup(bool isBehavior);

        /// <summary>
        /// Vertical scroll to make the selected media visible if not already.
        /// </summary>
        void VerticalScrollToSelection();

        /// <summary>
        /// Zooms so that the whole duration fits the view.
        /// </summary>
        ICommand ZoomToFitCommand { get; }

        /// <summary>
        /// Total duration on the mixer of all top medias.
        /// </summary>
        long Duration { get; }

        /// <summary>
        /// True while the timeline plays.
        /// </summary>
        bool IsPlaying { get; }

        /// <summary>
        /// Handles quiz management.
        /// </summary>
        Quizzes.IQuizManager QuizManager { get; }

        /// <summary>
        /// Handles timeline’s marker management.
        /// </summary>
        Markers.IMarkerManager MarkerManager { get; }

        /// <summary>
        /// Handles timeline zoom adjustment.
        /// </summary>
        Interfaces.ITimelineZoomAdjuster TimelineZoomAdjuster { get; }

        /// <summary>
        /// Handles the update of a proxy status.
        /// </summary>
        /// <param name="sourceFilePath">The source file path of a media on the timeline.</param>
        void UpdateProxyStatus(string sourceFilePath);
    }

    /// <summary>
    /// Playback state.
    /// </summary>
    public enum PlayState
    {
        /// <summary>
        /// Not playing.
        /// </summary>
        Stopped,
        /// <summary>
        /// Playing.
        /// </summary>
        Playing,
        /// <summary>
        /// Paused, keeping the playhead position.
        /// </summary>
        Paused
    }

    /// <summary>
    /// Kinds of timeline zoom request.
    /// </summary>
    public enum TimelineZoomRequestType
    {
        /// <summary>
        /// Zooms in one step.
        /// </summary>
        ZoomIn,
        /// <summary>
        /// Zooms out one step.
        /// </summary>
        ZoomOut,
        /// <summary>
        /// Fits the whole duration.
        /// </summary>
        ZoomToFit,
        /// <summary>
        /// Zooms to the deepest level.
        /// </summary>
        ZoomToMax,
        /// <summary>
        /// Fits the selected media.
        /// </summary>
        ZoomToSelection
    }
}
