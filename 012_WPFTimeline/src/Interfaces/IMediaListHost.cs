using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.TrackViewModel.TrackProvider;

namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// Represents the host class (i.e. the Tracks view model and its derivatives) that 
    ///  should also provide access to the media list and track collections. 
    ///  i.e. the main timeline object edited in a mixer.
    /// </summary>
    /// <remarks>
    /// The main role of this interface is to break a circular reference dependency
    /// on a TrackCompositeViewModel member within its child track view models' ctors
    /// while not having to expose TrackCompositeViewModel's private data
    /// and while allowing track view models to reference and call the media list manager
    /// directly.
    /// </remarks>
    public interface IMediaListHost
    {
        /// <summary>
        /// The id of the mixer whose media and tracks this host owns.
        /// </summary>
        ObjectId MixerId { get; }

        ObservableCollection<IMediaViewModel> MediaList { get; }
        ObservableCollection<TrackViewModel> Tracks { get; }
        Dictionary<ObjectId, TrackInfo> TrackInfoDictionary { get; }
        /// <summary>
        /// Call this after mutating the dictionary in place, since Dictionary raises no change
        /// events.
        /// </summary>
        void RaiseTrackInfoDictionaryChanged();
    }
}
