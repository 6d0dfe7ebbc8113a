using InteropDependencies;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonFiles;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.CaptionViewModel
{
    #region ViewModel Definition
    /// <summary>
    /// ViewModel that provides a collection of captions specific to a media
    /// </summary>
    public interface ICaptionProvider
    {
        /// <summary>
        /// Checks whether any caption is visible on the timeline. 
        /// </summary>
        bool HasVisibleCaptionsOnTimeline { get; }

        /// <summary>
        /// Resets all data in this ViewModel to its default state.
        /// Removes all CaptionViewModel hooked up via <see cref="AddCaption(CaptionViewModel, bool)"/>
        /// </summary>
        void ResetAll();

        /// <summary>
        ///  Adds a new <see cref="CaptionViewModel"/> to a media's caption list.
        /// </summary>
        /// <param name="captionVM"><see cref="CaptionViewModel"/></param>
        /// <param name="suppressEvent">Indicates whether the <see cref="CaptionsAddedOrRemoved"/> event should be suppressed.</param>
        void AddCaption(CaptionViewModel captionVM, bool suppressEvent = false);

        /// <summary>
        /// Batch version of AddCaption(CaptionViewModel) to avoid spamming events.
        /// </summary>
        /// <param name="captionList">The captions in question.</param>
        void AddCaptions(List<CaptionViewModel> captionList);

        /// <summary>
        /// Removes a <see cref="CaptionViewModel"/> from a media's caption list
        /// </summary>
        /// <param name="mediaId">The media id from which the caption will be removed from its caption list</param>
        /// <param name="captionId">The <see cref="CaptionViewModel"/> id that will be removed from the media's caption list</param>
        /// <param name="suppressEvent">Indicates whether the <see cref="CaptionsAddedOrRemoved"/> event should be suppressed.</param>
        void RemoveCaption(ObjectId mediaId, ObjectId captionId, bool suppressEvent = false);

        /// <summary>
        /// Provides a way to obtain the caption list of the <see cref="CaptionViewModel"/> contained within a media
        /// </summary>
        /// <returns>Returns the <see cref="CaptionViewModel"/> list for the given Media</returns>
        ObservableCollection<CaptionViewModel> CaptionList(ObjectId mediaId);

        /// <summary>
        /// Allows read access to the <see cref="CaptionViewModel"/> of a media
        /// corresponding caption Id
        /// </summary>
        /// <param name="mediaId">Media to obtain the <see cref="CaptionViewModel"/> list</param>
        /// <param name="captionId">The <see cref="CaptionViewModel"/> id which the caption view model will 
        /// be obtain from the specified media id caption's list</param>
        CaptionViewModel CaptionFromId(ObjectId mediaId, ObjectId captionId);

        /// <summary>
        /// Gets a caption at a given time.
        /// </summary>
        /// <param name="media">The media we're looking up in.</param>
        /// <param name="globalTime">The visible time to intersect.</param>
        /// <returns>The caption on a media (could be composite media or not) at a given time.</returns>
        CaptionViewModel CaptionAtTime(MediaViewModelBase media, long globalTime);

        /// <summary>
        /// Gets the topmost caption at the given time.
        /// </summary>
        /// <returns>The topmost caption, that is, the caption on the last track
        /// and the last media.</returns>
        CaptionViewModel TopMostCaptionAtTime(long time);

        /// <summary>
        /// Length of the given caption as this provider computes it.
        /// </summary>
        long CaptionDuration(CaptionViewModel captionVM);

        /// <summary>
        /// When captions are added or removed from a context, raises this event.
        /// </summary>
        event System.EventHandler<KeyframeCollectionChangedEventArgs> CaptionsAddedOrRemoved;
    }
    #endregion
}
