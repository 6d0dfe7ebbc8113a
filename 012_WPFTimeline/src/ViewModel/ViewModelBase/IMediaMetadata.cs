using InteropDependencies;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Read-only identity, selection and timing of a media item.
    /// </summary>
    public interface IMediaMetadata
    {
        /// <summary>
        /// Id of the media.
        /// </summary>
        ObjectId MediaId { get; }
        /// <summary>
        /// Id of the track the media is on.
        /// </summary>
        ObjectId TrackId { get; }
        /// <summary>
        /// True if this media is selected.
        /// </summary>
        bool IsSelected { get; }
        /// <summary>
        /// The length of the media on a mixer.
        /// </summary>
        long Duration { get; }

        /// <summary>
        /// The time within the mixer the media actually lives.
        /// </summary>
        long GlobalStartTime { get; }

        /// <summary>
        /// The time within the mixer the media is visible.
        /// </summary>
        long VisibleStartTime { get; }

        /// <summary>
        /// Offset timing after which the media is not visible.
        /// </summary>
        long VisibleEndOffset { get; }

        /// <summary>
        /// Selects or deselects the media; if multiSelect is false, other media are deselected.
        /// </summary>
        void SetIsSelected(bool isSelected, bool multiSelect);

        /// <summary>
        /// True if the end of the media falls inside the visible range.
        /// </summary>
        bool IsMediaEndInVisibleRange();
    }
}
