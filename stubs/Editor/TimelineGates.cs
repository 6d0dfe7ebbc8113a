// Stand-in for the native engine's timeline: a mixer that reports the tracks added to it and removed
// from it, a track gate that keeps the locks and the groups' expanded states it is told, and a
// timeline gate that keeps which accelerator tables are suppressed; both hand the media, markers and
// effects selected to the engine's selection. Nothing is rendered or mixed.
using System;
using System.Collections.Generic;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public class Mixer : IMixer
    {
        private long _lastId;

        public event EventHandler<TrackAddedEventArgs> TrackAdded;
        public event EventHandler<TrackEventArgs> TrackRemoved;

        /// <summary>
        /// The ids the engine gives its mixers and tracks, counted from 1.
        /// </summary>
        public ObjectId NextId() => ++_lastId;

        public void SetReporter(IntPtr trackReporter)
        {
        }

        public void AddTrack(ObjectId mixerId, int index)
        {
            TrackAdded?.Invoke(this, new TrackAddedEventArgs { TrackId = NextId(), MixerId = mixerId, TrackIndex = index, TrackName = "Track " + (index + 1) });
        }

        public void RemoveTrack(ObjectId trackId)
        {
            TrackRemoved?.Invoke(this, new TrackEventArgs { TrackId = trackId });
        }

        public void RemoveEmptyTracks(ObjectId mixerId)
        {
        }

        public void SwapTracks(ObjectId mixerId, ObjectId trackId1, ObjectId trackId2)
        {
        }

        public void StartMixerChanges()
        {
        }

        public void StopMixerChanges()
        {
        }
    }

    /// <summary>
    /// What the track gate (<see cref="ITrack"/>, through <see cref="GateProxy"/>) is told; the media
    /// selected go to the engine's <see cref="Selection"/>.
    /// </summary>
    public class TrackGate
    {
        private readonly Selection _selection;

        public TrackGate(Selection selection)
        {
            _selection = selection;
        }

        public void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple) => _selection.SetIsMediaSelected(mediaId, selected, multiple);

        public void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected) => _selection.SetAreMultipleMediasSelected(mediaIds, selected);

        public Dictionary<ObjectId, bool> LockedTracks { get; } = new Dictionary<ObjectId, bool>();

        public void SetTrackLocked(ObjectId trackId, bool isLocked) => LockedTracks[trackId] = isLocked;

        public Dictionary<ObjectId, bool> ExpandedGroups { get; } = new Dictionary<ObjectId, bool>();

        public void SetIsGroupExpanded(ObjectId mediaId, bool expanded) => ExpandedGroups[mediaId] = expanded;
    }

    /// <summary>
    /// What the timeline gate (<see cref="ITimeline"/>, through <see cref="GateProxy"/>) is told: the
    /// keys of the menus that suppress the editor's accelerators while they are open; the markers
    /// and effects selected go to the engine's <see cref="Selection"/>.
    /// </summary>
    public class TimelineGate
    {
        private readonly Selection _selection;

        public TimelineGate(Selection selection)
        {
            _selection = selection;
        }

        public void SelectMarker(ObjectId markerId, bool isSelected, bool multiple) => _selection.SelectMarker(markerId, isSelected, multiple);

        public void SelectMarker(ObjectId mediaId, ObjectId markerId, bool isSelected, bool multiple) => _selection.SelectMarker(mediaId, markerId, isSelected, multiple);

        public void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool isSelected, bool multiple) => _selection.SelectEffect(mediaId, effectId, effectModelName, isSelected, multiple);

        public bool CanCopyEffects() => _selection.CanCopyEffects();

        public HashSet<string> SuppressedAcceleratorTables { get; } = new HashSet<string>();

        public void SuppressAcceleratorTable(string key) => SuppressedAcceleratorTables.Add(key);

        public void ResumeAcceleratorTable(string key) => SuppressedAcceleratorTables.Remove(key);
    }
}
