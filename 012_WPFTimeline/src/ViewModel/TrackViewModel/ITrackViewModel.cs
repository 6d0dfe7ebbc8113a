using System.Collections.ObjectModel;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Transitions;
using System.Linq;
using WPFCommonViewModel;
using WPFTimeline.TrackMatte;
using WPFTimeline.ViewModel.ViewModelBase;
using TransitionPosition = InteropDependencies.Transitions.TransitionPosition;

namespace WPFTimeline.ViewModel.TrackViewModel
{
    /// <summary>
    /// Contract for one track and the media on it.
    /// </summary>
    public interface ITrackViewModel
    {
        /// <summary>
        /// Position of the track in its mixer's list.
        /// </summary>
        int TrackIndex { get; }
        /// <summary>
        /// Height in pixels; expected to stay within TrackDefaults.MinimumHeight and MaximumHeight.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// Adds the named transition to the selected media on this track.
        /// </summary>
        void AddTransitionToSelectedMedia(string transitionName, TransitionPosition pos);
        /// <summary>
        /// Adds the named transition to the given media.
        /// </summary>
        void AddTransitionToMedia(ObjectId mediaId, string transitionName, TransitionPosition pos);
        /// <summary>
        /// Unregisters any event listeners.
        /// </summary>
        void Dispose();
        /// <summary>
        /// True when the mediaviewmodel id is found within the media list. 
        /// </summary>
        /// <param name="id"><see cref="ObjectId"/></param>
        /// <returns></returns>
        bool ContainsMediaWithId(ObjectId id);

        /// <summary>
        /// Asks for a height change, which is not the same as setting Height directly.
        /// </summary>
        void RequestChangeHeight(double newHeight);

        /// <summary>
        /// Raises the height changed event.
        /// </summary>
        void RaiseHeightChanged();

        /// <summary>
        /// Gets the instance of a MediaViewModel by locating its Id within the MediaList.
        /// </summary>
        /// <param name="id">The media's id.</param>
        /// <returns>The instance of the media with the given Id.</returns>
        IMediaViewModel MediaWithId(ObjectId id);

        // Properties
        ObjectId TrackId { get; }
        /// <summary>
        /// True if the current track is not editable.
        /// </summary>
        bool IsNotEditable { get; }

        /// <summary>
        /// True if this track is invisible.
        /// </summary>
        bool IsInvisible { get; }
        /// <summary>
        /// True if current track is hidden (eye toggle).
        /// </summary>
        bool IsHidden { get; set; }
        /// <summary>
        /// True if the track is to be hidden per soloing.
        /// </summary>
        bool IsInvisibleFromSolo { get; set; }
        /// <summary>
        /// The matte mode of the track.
        /// </summary>
        MatteModes MatteMode { get; set; }
        /// <summary>
        /// True if this track acts as a matte.
        /// </summary>
        bool IsMatte { get; }
        /// <summary>
        /// Indicates the current matte affiliation of the track.
        /// Unaffiliated - Neither
        /// MatteApplied - Matte
        /// MatteAffected - Matted
        /// </summary>
        TrackMatteAffiliations TrackMatteAffiliation { get; set; }
        /// <summary>
        /// True if the track does not have gaps or extra space (new media is added immediately).
        /// </summary>
        bool IsMagnetic { get; set; }
        /// <summary>
        /// True if the track is soloed.
        /// </summary>
        bool IsSolo { get; set; }
        /// <summary>
        /// True if the current mixer has at least one soloed track.
        /// </summary>
        bool DoesMixerHaveSoloTracks { get; set; }

        /// <summary>
        /// Holds the collection of media that live on the track.
        /// </summary>
        ObservableCollection<IMediaViewModel> MediaList { get; }

        /// <summary>
        /// The mixer in which this track lives.
        /// </summary>
        ObjectId ParentMixerId { get; }
        /// <summary>
        /// The number of media on the track.
        /// </summary>
        long MediaCount { get; }

        /// <summary>
        /// Gets or sets the name of the track.
        /// </summary>
        string TrackName { get; set; }

        /// <summary>
        /// True if the track is locked from editing (a padlock toggle).
        /// </summary>
        bool IsLocked { get; set; }
    }
}
