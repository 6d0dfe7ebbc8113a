using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Boolean track properties that can be copied onto media.
    /// </summary>
    public enum MediaPropertyName
    {
        /// <summary>
        /// Mirrors the track's padlock state.
        /// </summary>
        IsLocked,
        /// <summary>
        /// Mirrors the track's invisibility.
        /// </summary>
        IsInvisible
    }
    /// <summary>
    /// Contract for pushing track-level flags down onto media viewmodels.
    /// </summary>
    public interface IMediaTrackPropertyService
    {
        /// <summary>
        /// Call to set a boolean property value on the list of media viewmodels,
        /// specified in the propName parameter.
        /// </summary>
        /// <param name="mediaViewModels"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        void SetTrackPropertyOnMedia(IEnumerable<IMediaViewModel> mediaViewModels, MediaPropertyName propName, bool propValue);

        /// <summary>
        /// Sets the IsMatte on each media view model provided
        /// </summary>
        /// <param name="mediaViewModels"></param>
        /// <param name="isMatte"></param>
        void SetIsMatteOnMedia(IEnumerable<IMediaViewModel> mediaViewModels, bool isMatte);

    }
}
