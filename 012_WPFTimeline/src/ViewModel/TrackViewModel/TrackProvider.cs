/*
 * Keeps one observable list of track view models per mixer and answers lookup and layout questions
 * about them. Layout is derived on demand: TrackInfoDictionary stacks a mixer's tracks from the
 * bottom in TrackIndex order, and the static offset helpers search that result to map a vertical
 * offset to a track. While media is being dragged, added or marked tracks are also kept in
 * TemporaryTracks. When dragging ends, that list is emptied and height-change notifications
 * cascade through the owning media host and the hosts nested inside it. Lists are created by
 * InitializeNewTrackList and dropped when a group's media is removed or on ResetAll.
 */
using System.Collections.Generic;
using System.Linq;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using System.Collections.ObjectModel;
using WPFTimeline.Tracks;
using WPFTimeline.ViewModel.ViewModelBase;
using InteropDependencies;

namespace WPFTimeline.ViewModel.TrackViewModel;

public class TrackProvider : WPFCommonViewModel.ViewModel.ViewModelBase, ITrackProvider
{
    readonly IMediaProvider _mediaProvider;
    bool _isResizingTrack;
    /// <summary>
    /// Maps a mixer id to its tracks. A mixer has no entry until InitializeNewTrackList adds one,
    /// and several methods here throw KeyNotFoundException for a mixer without an entry.
    /// </summary>
    private readonly Dictionary<ObjectId, ObservableCollection<ITrackViewModel>> _tracksDictionary = new();
    private ObservableCollection<ITrackViewModel> _temporaryTracks = [];
    private bool _isMediaDragging;

    /// <summary>
    /// Searches in order for the track whose half-open band from OffsetFromBottom up to
    /// OffsetFromBottom plus Height contains the offset. With bands 0–29 and 29–58, an offset of 29
    /// hits the second track. When nothing matches it returns a default ObjectId, which callers
    /// treat as meaning no track.
    /// </summary>
    static ObjectId TrackIdAtOffset(double offsetFromBottom, IEnumerable<KeyValuePair<ObjectId, TrackInfo>> trackInfoDictionary)
    {
        foreach (var offsetKvp in trackInfoDictionary)
        {
            double maxOffset = offsetKvp.Value.OffsetFromBottom + offsetKvp.Value.Height;
            if (offsetKvp.Value.OffsetFromBottom <= offsetFromBottom && offsetFromBottom < maxOffset)
                return offsetKvp.Key;
        }
        return new ObjectId();
    }

    /// <summary>
    /// True only for an offset of zero or more that falls in no band. With the contiguous bands
    /// that TrackInfoDictionary builds, this means an offset at or above the top of the stack.
    /// </summary>
    public static bool IsOffsetAboveTracks(double offsetFromBottom, IEnumerable<KeyValuePair<ObjectId, TrackInfo>> trackInfoDictionary)
    {
        if (offsetFromBottom < 0)
            return false;
        if (TrackIdAtOffset(offsetFromBottom, trackInfoDictionary) != new ObjectId())
            return false;
        return true;
    }

    /// <summary>
    /// An offset that misses every band falls back to the last entry when it is zero or more, and
    /// to the first entry when it is negative. Which entry is first or last depends on how the
    /// given sequence enumerates, and First and Last throw if the sequence is empty.
    /// </summary>
    public static ObjectId ClosestTrackAtOffset(double offsetFromBottom, IEnumerable<KeyValuePair<ObjectId, TrackInfo>> trackInfoDictionary)
    {
        var trackId = TrackIdAtOffset(offsetFromBottom, trackInfoDictionary);
        if (trackId != new ObjectId())
            return trackId;

        if (!(offsetFromBottom < 0))
            return trackInfoDictionary.Last().Key;
        return trackInfoDictionary.First().Key;
    }

    /// <summary>
    /// Refreshes the host's layout, then raises height changes on every track and media item. It
    /// recurses into each media item's own host so that nested groups relayout as well. The track
    /// argument is only passed along and is never read.
    /// </summary>
    static void RaiseHeightChanged(IMediaHost mediaHost, ITrackViewModel track)
    {
        mediaHost.RaiseTrackInfoDictionaryChanged();
        foreach (var trackVM in mediaHost.Tracks)
        {
            trackVM.RaiseHeightChanged();
            foreach (var mediaVM in trackVM.MediaList)
            {
                mediaVM.RaiseHeightChanged();
                RaiseHeightChanged(mediaVM.MediaHostViewModel, track);
            }
        }
    }

    /// <summary>
    /// Starts the cascade at the host that the media provider finds for the track's parent mixer.
    /// </summary>
    void RaiseHeightChanged(ITrackViewModel track)
    {

        RaiseHeightChanged(_mediaProvider.MediaHostWithMixerId(track.ParentMixerId), track);

    }
    public bool IsResizingTrack
    {
        get
        {
            return _isResizingTrack;
        }
        set
        {
            _isResizingTrack = value;
            OnPropertyChanged(nameof(IsResizingTrack));
        }
    }

    /// <summary>
    /// Holds the tracks created or marked during the current media drag. The list is cleared when
    /// IsMediaDragging goes from true to false, or on ResetAll.
    /// </summary>
    public ObservableCollection<ITrackViewModel> TemporaryTracks
    {
        get
        {
            return _temporaryTracks;
        }
        private set
        {
            _temporaryTracks = value;
            OnPropertyChanged(nameof(TemporaryTracks));
        }
    }

    /// <summary>
    /// Unknown ids and tracks already in the list are skipped, so marking the same track twice is
    /// harmless. One change notification is raised after the loop in every case.
    /// </summary>
    public void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds)
    {
        foreach (var trackId in trackIds)
        {
            var track = GetTrack(trackId);
            if (track != null && !TemporaryTracks.Contains(track))
            {
                TemporaryTracks.Add(track);
            }
        }
        OnPropertyChanged(nameof(TemporaryTracks));
    }


    public bool IsMediaDragging
    {
        get
        {
            return _isMediaDragging;
        }
        set
        {
            // Cleanup runs only when the value goes from true to false and temporary tracks exist.
            // Setting false twice, or ending a drag that added nothing, only stores the flag.
            if (value == false && _isMediaDragging && TemporaryTracks.Count > 0)
            {
                // The tracks are copied out before the clear so the height notifications can still
                // reach each of them once TemporaryTracks is empty.
                ObservableCollection<ITrackViewModel> tempTracksCopy = new();
                foreach (var track in TemporaryTracks)
                {
                    tempTracksCopy.Add(track);
                }
                TemporaryTracks.Clear();
                OnPropertyChanged(nameof(TemporaryTracks));
                foreach (var track in tempTracksCopy)
                {
                    // Tracks whose ParentMixerId is 0 get no height notification.
                    if (track.ParentMixerId != 0)
                        RaiseHeightChanged(track);
                }
            }
            _isMediaDragging = value;
        }
    }

    /// <summary>
    /// By the time IsMediaDragging is set to false, TemporaryTracks is already empty, so that
    /// assignment triggers no cleanup and only resets the flag.
    /// </summary>
    public void ResetAll()
    {
        foreach (var list in _tracksDictionary)
        {
            foreach (var track in list.Value)
            {
                track.Dispose();
            }
            list.Value.Clear();
        }

        _tracksDictionary.Clear();
        TemporaryTracks.Clear();
        IsMediaDragging = false;


    }

    /// <summary>
    /// Stacks heights bottom-up in ascending TrackIndex order. For example, heights 29, 40 and 29
    /// at indexes 0, 1 and 2 get offsets 0, 29 and 69, because the lambda adds each height to
    /// currentOffset as ToDictionary walks the ordered tracks. It throws for an unknown mixer and
    /// for duplicate track ids.
    /// </summary>
    public Dictionary<ObjectId, TrackInfo> TrackInfoDictionary(ObjectId mixerId)
    {
        double currentOffset = 0;

        var orderedTracks = _tracksDictionary[mixerId].OrderBy(x => x.TrackIndex);

        var trackInfoDictionary = orderedTracks.ToDictionary(trackViewModel => trackViewModel.TrackId, trackViewModel =>
        {
            TrackInfo trackInfo = new TrackInfo(trackViewModel.Height, currentOffset);
            currentOffset += trackInfo.Height;
            return trackInfo;
        });
        return trackInfoDictionary;
    }

    /// <summary>
    /// Returns the track's top edge measured from the bottom, which is its offset plus its own
    /// height. In the example above, the third track gives 69 + 29 = 98. An unknown id returns 0.
    /// </summary>
    public double GetHeightFromTopOfTrackToBottomOfTimeline(ObjectId trackId)
    {
        double height = 0;
        ITrackViewModel? track = GetTrack(trackId);
        if (track == default)
            return 0;

        var trackInfoDictionary = TrackInfoDictionary(track.ParentMixerId);

        var offsetTuple = trackInfoDictionary[trackId];

        height += offsetTuple.OffsetFromBottom + offsetTuple.Height;
        return height;
    }

    public void StartTrackResize(ITrackViewModel? trackVM = null)
    {
        IsResizingTrack = true;
    }

    public void EndTrackResize()
    {
        IsResizingTrack = false;
    }

    public void InitializeNewTrackList(IMediaHost mediaHost)
    {

        _tracksDictionary.Add(mediaHost.MixerId, []);

    }

    /// <summary>
    /// An unknown mixer gets a new empty collection that is not stored, so adding to it changes
    /// nothing held here.
    /// </summary>
    public ObservableCollection<ITrackViewModel> TrackList(ObjectId mixerId)
    {
        if (!_tracksDictionary.ContainsKey(mixerId))
        {
            return [];
        }
        return _tracksDictionary[mixerId];
    }

    /// <summary>
    /// A mixer with exactly one track never reports removable tracks, even if that track is empty.
    /// An unknown mixer has no tracks, so Any returns false.
    /// </summary>
    public bool CanRemoveEmptyTracks(ObjectId mixerId)
    {
        var specificList = TrackList(mixerId);
        if (specificList.Count == 1)
            return false;

        return specificList.Any(track => track.MediaCount == 0);

    }

    public TrackProvider(IMediaProvider mediaProvider)
    {
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
    }

    public int GetIndexOfTrack(ITrackViewModel trackVm)
    {
        return TrackList(trackVm.ParentMixerId).IndexOf(trackVm);
    }
    /// <summary>
    /// Matches on the TrackIndex property, not on list position. Unlike TrackList, it throws for an
    /// unknown mixer.
    /// </summary>
    public ITrackViewModel? GetTrackAtIndex(ObjectId mixerId, int trackIndex)
    {
        var track = _tracksDictionary[mixerId].FirstOrDefault(track => track.TrackIndex == trackIndex);

        if (track == null)
            return null;

        return track;
    }

    /// <summary>
    /// Finds the largest TrackIndex, starting the search from 0. An empty list therefore looks up
    /// index 0 and gets null.
    /// </summary>
    public ITrackViewModel? GetTopTrack(ObjectId mixerId)
    {
        var tracks = TrackList(mixerId);
        if (tracks == null)
            return null;

        int highestTrackIndex = 0;
        foreach (var track in tracks)
        {
            if (track.TrackIndex > highestTrackIndex)
                highestTrackIndex = track.TrackIndex;
        }

        return GetTrackAtIndex(mixerId, highestTrackIndex);
    }
    /// <summary>
    /// Scans every mixer's list in turn and returns the first track with a matching id.
    /// </summary>
    public ITrackViewModel? GetTrack(ObjectId trackId)
    {
        foreach (var kvp in _tracksDictionary)
        {
            var track = kvp.Value.FirstOrDefault(track => track.TrackId == trackId);
            if (track != null)
                return track;
        }

        return null;
    }

    ITrackViewModel? GetTrack(ObjectId mixerId, ObjectId trackId)
    {
        if (!_tracksDictionary.ContainsKey(mixerId))
            return null;
        return _tracksDictionary[mixerId].FirstOrDefault(x => x.TrackId == trackId);

    }

    /// <summary>
    /// Looks in the given mixer first, then searches all mixers, so a track is still found when the
    /// mixer id does not match.
    /// </summary>
    public ITrackViewModel? SafeGetTrack(ObjectId mixerId, ObjectId trackId)
    {
        var track = GetTrack(mixerId, trackId);
        if (track != null)
            return track;
        return GetTrack(trackId);
    }

    /// <summary>
    /// During a drag the track is recorded as temporary before the mixer check, so it is kept there
    /// even when its mixer has no list.
    /// </summary>
    public void AddTrack(ObjectId mixerId, ITrackViewModel trackVM, int trackIndex)
    {
        if (IsMediaDragging)
        {
            TemporaryTracks.Add(trackVM);
        }
        if (!_tracksDictionary.ContainsKey(mixerId))
            return;
        InsertTrackInDictionary(mixerId, trackVM, trackIndex);
    }
    /// <summary>
    /// Throws if the track's parent mixer has no list. Otherwise the track is also removed from the
    /// temporary tracks.
    /// </summary>
    public void RemoveTrack(ITrackViewModel track)
    {
        var mixerId = track.ParentMixerId;
        _tracksDictionary[mixerId].Remove(track);
        if (TemporaryTracks.Contains(track))
        {
            TemporaryTracks.Remove(track);
        }
    }
    /// <summary>
    /// Uses the track's TrackIndex as its current list position, so this is correct only while
    /// positions and TrackIndex values agree.
    /// </summary>
    public void ReindexTrack(ITrackViewModel track, int newTrackIndex)
    {
        _tracksDictionary[track.ParentMixerId].Move(track.TrackIndex, newTrackIndex);
    }

    /// <summary>
    /// Inserts before the first track whose TrackIndex is at least the new one, or at the end if
    /// there is none. For example, with indexes 0, 1 and 3, a new index 2 goes to position 2.
    /// Existing TrackIndex values are left as they are.
    /// </summary>
    void InsertTrackInDictionary(ObjectId mixerId, ITrackViewModel trackViewModel, int trackIndex)
    {
        var specificList = _tracksDictionary[mixerId];
        int track = 0;
        for (; track < specificList.Count; track++)
        {
            if (specificList[track].TrackIndex >= trackIndex)
                break;
        }

        specificList.Insert(track, trackViewModel);
    }

    /// <summary>
    /// Only GroupViewModel media carry a nested host. Removing one drops that host's whole track
    /// list, and any other media does nothing here.
    /// </summary>
    public void MediaRemoved(IMediaViewModel media)
    {
        IMediaHost? mediaHostViewModel = null;
        if (media is GroupViewModel groupVM)
        {
            mediaHostViewModel = groupVM.MediaHostViewModel;
        }
        if (mediaHostViewModel != null)
            _tracksDictionary.Remove(mediaHostViewModel.MixerId);
    }
    /// <summary>
    /// The query is lazy, so IsSolo is read when the result is enumerated, not when this method is
    /// called.
    /// </summary>
    public IEnumerable<ITrackViewModel> GetAllSoloTracks(ObjectId mixerId)
    {
        return TrackList(mixerId).Where(t => t.IsSolo);
    }
}
