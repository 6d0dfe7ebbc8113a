/*
 * Pushes a track-level flag down onto each media view model in a sequence: the named property
 * (IsLocked or IsInvisible) is set to the given value, while the matte flag has its own setter
 * that applies to every item.
 */
using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;

#nullable enable

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <inheritdoc />
    /// <summary>
    /// Service which updates a media's track properties
    /// when a track is set to a value.
    /// </summary>
    public class MediaTrackPropertyService : IMediaTrackPropertyService
    {
        /// <summary>
        /// Any other property name leaves the media unchanged; an empty sequence does nothing.
        /// </summary>
        public void SetTrackPropertyOnMedia(IEnumerable<IMediaViewModel> mediaViewModels, MediaPropertyName propName, bool propValue)
        {
            foreach (IMediaViewModel tempVM in mediaViewModels) {
                if (propName == MediaPropertyName.IsLocked) {
                    tempVM.IsLocked = propValue;
                }

                if (propName == MediaPropertyName.IsInvisible) {
                    tempVM.IsInvisible = propValue;
                }
            }

        }

        public void SetIsMatteOnMedia(IEnumerable<IMediaViewModel> mediaViewModels, bool isMatte)
        {
            foreach (IMediaViewModel tempVM in mediaViewModels) {
                tempVM.IsMatte = isMatte;
            }

        }
    }
}
