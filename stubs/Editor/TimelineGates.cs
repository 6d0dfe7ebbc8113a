// Stand-in for the native engine's timeline: a mixer that keeps and reports the tracks added to it and
// removed from it (each the timeline's initial height), a track gate that keeps the locks and the
// groups' expanded states it is told, reports the locks and hides and removes media (with their
// transitions, each leaving the selection first), and a timeline gate that keeps
// which accelerator tables are suppressed, the playhead (reported back as moved when set), the
// selected time range and the markers and quizzes added and not yet removed (moved by a drag, renamed
// and removed, each reported, a removed one leaving the selection; a quiz dragged on its media is
// reported moved when the drag ends), moves the media dragged and removes or duplicates the media
// selected (callouts too; a remove takes the transitions selected with them; the caption media is not
// duplicated, and a drag moves it between tracks only), snaps a drag to the
// other media's starts and ends within the snap radius, and moves the media at or after the playhead on
// unlocked tracks with the playhead's ripple drag; both hand the media, markers and effects selected to
// the engine's selection, and the track gate reports an exception the editor caught through the
// engine's crash handler. It keeps no keyframes, so none is selected. It trims, groups, stitches and
// repeats nothing and holds no Rev media or dynamic captions, so it answers no to those questions.
// Nothing is rendered or mixed. The edits the editor's commands reach (cut, copy and paste at the
// playhead, volume, visual properties and effects copied) are in TimelineEdits.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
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

        private readonly Dictionary<ObjectId, List<ObjectId>> _tracks = new Dictionary<ObjectId, List<ObjectId>>();

        /// <summary>
        /// The tracks of a mixer, from the bottom one up; none for a mixer that has none.
        /// </summary>
        public List<ObjectId> TracksOf(ObjectId mixerId) => _tracks.TryGetValue(mixerId, out var tracks) ? tracks : new List<ObjectId>();

        public void AddTrack(ObjectId mixerId, int index)
        {
            var trackId = NextId();
            if (!_tracks.ContainsKey(mixerId))
                _tracks[mixerId] = new List<ObjectId>();
            _tracks[mixerId].Insert(Math.Min(index, _tracks[mixerId].Count), trackId);
            TrackAdded?.Invoke(this, new TrackAddedEventArgs { TrackId = trackId, MixerId = mixerId, TrackIndex = index, TrackName = "Track " + (index + 1), TrackHeight = WPFTimeline.ViewModel.TrackViewModel.TrackDefaults.InitialTrackHeight });
        }

        public void RemoveTrack(ObjectId trackId)
        {
            foreach (var tracks in _tracks.Values)
                tracks.Remove(trackId);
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
    /// selected go to the engine's <see cref="Selection"/>, the media placed on or taken off a track
    /// to its <see cref="MediaBin"/>.
    /// </summary>
    public partial class TrackGate
    {
        private readonly Selection _selection;
        private readonly MediaBin _mediaBin;

        public TrackGate(Selection selection, MediaBin mediaBin)
        {
            _selection = selection;
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// The media go on the track suggested, one after another from the offset.
        /// </summary>
        public CreatedObjectIds AddMediasToTrack(ObjectId mixerId, ObjectId suggestedTrackId, long offset, string[] files) => _mediaBin.PlaceMedia(suggestedTrackId, files, offset);

        public void RemoveMedias(List<ObjectId> mediaIds) => Remove(_selection, _mediaBin, mediaIds, false);

        /// <summary>
        /// Media and transitions taken off the timeline leave the selection first, with the
        /// transitions joined to the media.
        /// </summary>
        internal static void Remove(Selection selection, MediaBin mediaBin, List<ObjectId> mediaIds, bool ripple)
        {
            var selected = selection.GetSelectedMedia().Intersect(mediaIds).ToList();
            if (selected.Count > 0)
                selection.SetAreMultipleMediasSelected(selected, false);
            selection.SetAreMultipleTransitionsSelected(mediaBin.TransitionsOf(mediaIds), false);
            mediaBin.RemoveMedia(mediaIds, ripple);
        }

        public void SetIsMediaSelected(ObjectId mediaId, bool selected, bool multiple) => _selection.SetIsMediaSelected(mediaId, selected, multiple);

        public void SetAreMultipleMediasSelected(List<ObjectId> mediaIds, bool selected) => _selection.SetAreMultipleMediasSelected(mediaIds, selected);

        public Dictionary<ObjectId, bool> LockedTracks { get; } = new Dictionary<ObjectId, bool>();

        /// <summary>
        /// Each lock and hide told is reported back through the track gate, as the engine does.
        /// </summary>
        public void SetTrackLocked(ObjectId trackId, bool isLocked)
        {
            LockedTracks[trackId] = isLocked;
            _mediaBin.Reported?.Invoke(nameof(ITrack.TrackLockedChanged), new TrackLockedChangedEventArgs { TrackId = trackId, IsLocked = isLocked });
        }

        public void SetTrackHidden(ObjectId trackId, bool isHidden)
        {
            _mediaBin.Reported?.Invoke(nameof(ITrack.TrackHiddenChanged), new TrackHiddenChangedEventArgs { TrackId = trackId, IsHidden = isHidden });
        }

        public Dictionary<ObjectId, bool> ExpandedGroups { get; } = new Dictionary<ObjectId, bool>();

        /// <summary>
        /// A drag from outside the timeline (the bin, the library) entering or leaving it changes
        /// nothing the stand-in keeps.
        /// </summary>
        public void OnDragEnterTimeline()
        {
        }

        public void OnDragLeaveTimeline()
        {
        }

        public void SetIsGroupExpanded(ObjectId mediaId, bool expanded) => ExpandedGroups[mediaId] = expanded;

        /// <summary>
        /// The stand-in keeps no keyframes, so none is selected and there is nothing to clear.
        /// </summary>
        public void ClearSelectedKeyframes()
        {
        }

        /// <summary>
        /// The engine's crash handler, which an exception the editor caught is reported through.
        /// </summary>
        public CrashHandler CrashHandler { get; init; }

        public void ExceptionCaught(string message) => CrashHandler.ReportCrash();
    }

    /// <summary>
    /// What the timeline gate (<see cref="ITimeline"/>, through <see cref="GateProxy"/>) is told: the
    /// keys of the menus that suppress the editor's accelerators while they are open; the markers
    /// and effects selected go to the engine's <see cref="Selection"/>.
    /// </summary>
    public partial class TimelineGate
    {
        private readonly Selection _selection;
        private readonly MediaBin _mediaBin;
        private List<ObjectId> _dragged;
        private ObjectId _dragMediaId;
        private ObjectId _dragTrackId;
        private long _dragTime;

        public TimelineGate(Selection selection, MediaBin mediaBin)
        {
            _selection = selection;
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// A drag takes the selected media with the one grabbed; when it succeeds they go to the
        /// track the drag was last over, moved in time as far as the grabbed one.
        /// </summary>
        public bool StartDrag(ObjectId mediaId)
        {
            _dragged = _selection.GetSelectedMedia().Append(mediaId).Distinct().ToList();
            _dragMediaId = mediaId;
            _dragTrackId = _mediaBin.MediaTracks.GetValueOrDefault(mediaId);
            _dragTime = _mediaBin.MediaStarts.GetValueOrDefault(mediaId);
            return true;
        }

        /// <summary>
        /// The stand-in loads everything at once.
        /// </summary>
        public bool IsReady => true;

        /// <summary>
        /// The transitions selected go as the properties panel removes them, then the media selected.
        /// </summary>
        public void RemoveSelectedItems(bool ripple)
        {
            PropertiesPanel.RemoveTransitions();
            TrackGate.Remove(_selection, _mediaBin, _selection.GetSelectedMedia(), ripple);
        }

        /// <summary>
        /// A copy of each selected media (a callout too) goes on its track, after what the track holds;
        /// the project's captions lie on one caption media, which is not copied.
        /// </summary>
        public void DuplicateMedia() => _selection.GetSelectedMedia().Where(m => _mediaBin.MediaTracks.ContainsKey(m) && !_mediaBin.CaptionMedia.ContainsKey(m)).ToList().ForEach(m =>
        {
            if (_mediaBin.Callouts.TryGetValue(m, out var callout))
                _mediaBin.PlaceCallout(_mediaBin.MediaTracks[m], callout);
            else
                _mediaBin.PlaceMedia(_mediaBin.MediaTracks[m], new[] { _mediaBin.TimelineMedia[m] });
        });

        /// <summary>
        /// Whether a media lies in the selected time range.
        /// </summary>
        public bool IsAnythingInPlayheadSelection() => _mediaBin.MediaStarts.Any(m => m.Value < SelectionEndTime && m.Value + _mediaBin.DurationOf(m.Key) > SelectionStartTime);

        public bool IsDynamicCaptionVisualizerCallout(ObjectId mediaId) => false;

        /// <summary>
        /// The stand-in makes no groups, so a group asked for is not made and nothing is reported.
        /// </summary>
        public void GroupSelectedItems(Dictionary<WPFCommonFiles.QuickProperties.QuickPropertyType, string> defaultQuickPropertyNames)
        {
        }

        public bool CanStitchSelectedItems() => false;

        public bool CanRepeatMediaToLeft(ObjectId mediaId) => false;

        public bool CanRepeatMediaToRight(ObjectId mediaId) => false;

        private long _snapRadius;

        /// <summary>
        /// Keeps the radius within which a time snaps to the media's starts and ends.
        /// </summary>
        public void PrepareForSnapping(SnapDragContext context, long snapRadius) => _snapRadius = snapRadius;

        /// <summary>
        /// The starts and ends of the media not being dragged within the snap radius of the time,
        /// nearest first, each with its offset from the time; inverted, nothing snaps.
        /// </summary>
        public IEnumerable<SnapContext> GetDragSnapPointsAtTime(long time, bool invertSnapBehavior) =>
            invertSnapBehavior ? Enumerable.Empty<SnapContext>() : SnapPoints(time).Select(p => { p.Offset = p.GlobalTime - time; return p; }).ToList();

        /// <summary>
        /// The edges near the grabbed media's start or end where the drag last put it; each offset
        /// moves the media's start from where it lies to where it snaps.
        /// </summary>
        public IEnumerable<SnapContext> GetDragSnapPointsOnSelectedMedia(bool invertSnapBehavior)
        {
            if (invertSnapBehavior || _dragged == null)
                return Enumerable.Empty<SnapContext>();
            var start = _mediaBin.MediaStarts.GetValueOrDefault(_dragMediaId);
            var starts = SnapPoints(_dragTime).Select(p => { p.Offset = p.GlobalTime - start; return p; });
            var duration = _mediaBin.DurationOf(_dragMediaId);
            var ends = SnapPoints(_dragTime + duration).Select(p => { p.Offset = p.GlobalTime - duration - start; return p; });
            return starts.Concat(ends).OrderBy(p => Math.Abs(p.Offset - (_dragTime - start))).ToList();
        }

        private IEnumerable<SnapContext> SnapPoints(long time) => _mediaBin.MediaStarts
            .Where(m => _dragged?.Contains(m.Key) != true)
            .SelectMany(m => new[] { m.Value, m.Value + _mediaBin.DurationOf(m.Key) }.Select(edge => new SnapContext { GlobalTime = edge, MediaId = m.Key, TrackId = _mediaBin.MediaTracks.GetValueOrDefault(m.Key) }))
            .Where(p => Math.Abs(p.GlobalTime - time) <= _snapRadius)
            .OrderBy(p => Math.Abs(p.GlobalTime - time));

        public void DragFinished()
        {
        }

        /// <summary>
        /// Given the name of the timeline gate's event and its arguments on each change; the engine
        /// raises it on the gate.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        /// <summary>
        /// The markers on the timeline: the time and name of each, by id.
        /// </summary>
        public Dictionary<ObjectId, (long Time, string Text)> Markers { get; } = new Dictionary<ObjectId, (long, string)>();

        public Dictionary<ObjectId, (long Time, string Text)> Quizzes { get; } = new Dictionary<ObjectId, (long, string)>();

        /// <summary>
        /// The playhead and the selected time range, as the editor last set them.
        /// </summary>
        public long PlayheadTime { get; private set; }

        public long SelectionStartTime { get; private set; }

        public long SelectionEndTime { get; private set; }

        /// <summary>
        /// The playhead set is reported back as moved, as the engine does, so the editor's commands
        /// that add at the playhead add at it.
        /// </summary>
        public void SetPlayheadTime(long time)
        {
            PlayheadTime = time;
            Reported?.Invoke(nameof(ITimeline.PlayHeadChanged), new PlayHeadEventArgs { Position = time });
        }

        /// <summary>
        /// The mixer of the timeline tab the editor shows, as the editor last told; whether a
        /// group's tab previews it with its context changes nothing the stand-in keeps.
        /// </summary>
        public ObjectId ActiveMixerId { get; private set; }

        public void NotifyActiveMixerChanged(ObjectId mixerId) => ActiveMixerId = mixerId;

        public void NotifyPreviewWithContextChanged(bool previewWithContext)
        {
        }

        public void SetSelectionStartTime(long time) => SelectionStartTime = time;

        public void SetSelectionEndTime(long time) => SelectionEndTime = time;

        public void CollapseSelectionToPlayhead() => SelectionStartTime = SelectionEndTime = PlayheadTime;

        /// <summary>
        /// A new marker is named for its number among the timeline's markers.
        /// </summary>
        public void AddMarkerToTimeline(long time) => Add(Markers, time, "Marker", nameof(ITimeline.MarkerAddedToTimeline));

        public void AddQuizToTimeline(long time) => Add(Quizzes, time, "Quiz", nameof(ITimeline.QuizAddedToTimeline));

        private void Add(Dictionary<ObjectId, (long Time, string Text)> parameters, long time, string name, string eventName)
        {
            var id = _mediaBin.NextId();
            parameters[id] = (time, name + " " + (parameters.Count + 1));
            Reported?.Invoke(eventName, new ParameterAddedToTimelineEventArgs { ParamId = id, ParamTime = time, ParamText = parameters[id].Text });
        }

        public void RemoveMarkerFromTimeline(ObjectId markerId) => RemoveMarkers(new[] { markerId });

        public void RemoveMarkers(IEnumerable<ObjectId> markerIds) => Remove(Markers, markerIds, nameof(ITimeline.MarkerRemovedFromTimeline));

        public void RemoveQuizFromTimeline(ObjectId quizId) => RemoveQuizzes(new[] { quizId });

        /// <summary>
        /// The quizzes named leave the timeline, and those on media their media.
        /// </summary>
        public void RemoveQuizzes(IEnumerable<ObjectId> quizIds)
        {
            var ids = quizIds.ToList();
            Remove(Quizzes, ids, nameof(ITimeline.QuizRemovedFromTimeline));
            foreach (var id in ids.Where(MediaQuizzes.ContainsKey).ToList())
                RemoveQuizFromMedia(MediaQuizzes[id], id);
        }

        public void RemoveQuizFromMedia(ObjectId mediaId, ObjectId quizId)
        {
            if (!MediaQuizzes.Remove(quizId))
                return;
            Deselect(mediaId, quizId);
            Reported?.Invoke(nameof(ITimeline.QuizRemovedFromMedia), new ParameterRemovedFromMediaEventArgs { MediaId = mediaId, ParamId = quizId });
        }

        /// <summary>
        /// Takes the markers or quizzes named off the timeline, each reported removed; a marker or
        /// quiz removed leaves the selection.
        /// </summary>
        private void Remove(Dictionary<ObjectId, (long Time, string Text)> parameters, IEnumerable<ObjectId> ids, string eventName)
        {
            foreach (var id in ids.ToList())
            {
                if (!parameters.Remove(id))
                    continue;
                Deselect(default, id);
                Reported?.Invoke(eventName, new ParameterRemovedFromTimelineEventArgs { ParamId = id });
            }
        }

        private void Deselect(ObjectId mediaId, ObjectId id)
        {
            if (_selection.SelectedMarkers.Any(m => m.Id == id))
                _selection.SelectMarker(mediaId, id, false, true);
            if (_selection.SelectedQuizzes.Any(q => q.Id == id))
                _selection.SelectQuiz(mediaId, id, false, true);
        }

        /// <summary>
        /// A marker or quiz dragged on the timeline goes to the time the drag gives, not before the
        /// timeline's start, each step reported as moved; starting and ending a marker's drag
        /// change nothing else.
        /// </summary>
        public void StartMarkerDrag()
        {
        }

        public void MarkerDragOnTimeline(ObjectId markerId, long newTime) => Move(Markers, markerId, newTime, nameof(ITimeline.MarkerMovedOnTimeline));

        public void EndMarkerDrag()
        {
        }

        public void StartQuizDragOnTimeline(ObjectId quizId)
        {
        }

        public void QuizDragOnTimeline(ObjectId quizId, long newTime) => Move(Quizzes, quizId, newTime, nameof(ITimeline.QuizMovedOnTimeline));

        private void Move(Dictionary<ObjectId, (long Time, string Text)> parameters, ObjectId id, long time, string eventName)
        {
            if (!parameters.TryGetValue(id, out var parameter))
                return;
            parameters[id] = (Math.Max(0, time), parameter.Text);
            Reported?.Invoke(eventName, new ParameterMovedEventArgs { ParamId = id, ParamTime = parameters[id].Time });
        }

        /// <summary>
        /// A quiz dragged on its media keeps the last time the drag gives within the media,
        /// reported as moved when the drag ends (through the timeline, for quizzes of both kinds).
        /// </summary>
        private (ObjectId MediaId, ObjectId QuizId, long Time)? _mediaQuizDrag;

        public void QuizDragOnMedia(ObjectId mediaId, ObjectId quizId, long newTime) => _mediaQuizDrag = (mediaId, quizId, Math.Clamp(newTime, 0, MediaBin.MediaDuration));

        public void EndQuizDragOnTimeline(ObjectId quizId)
        {
            if (_mediaQuizDrag is { } drag && drag.QuizId == quizId)
                Reported?.Invoke(nameof(ITimeline.QuizMovedOnMedia), new ParameterMovedOnMediaEventArgs { MediaId = drag.MediaId, ParamId = quizId, ParamTime = drag.Time });
            _mediaQuizDrag = null;
        }

        /// <summary>
        /// A marker or quiz on the timeline renamed (the properties panel's edit of its name) keeps
        /// the new name, reported as changed; the name it has changes nothing.
        /// </summary>
        public void ChangeText(ObjectId id, string text)
        {
            var (parameters, eventName) = Markers.ContainsKey(id) ? (Markers, nameof(ITimeline.MarkerChangedOnTimeline)) : (Quizzes, nameof(ITimeline.QuizChangedOnTimeline));
            if (!parameters.TryGetValue(id, out var parameter) || parameter.Text == text)
                return;
            parameters[id] = (parameter.Time, text);
            Reported?.Invoke(eventName, new ParameterChangedOnTimelineEventArgs { ParamId = id, ParamTime = parameter.Time, ParamText = text });
        }

        /// <summary>
        /// A project opened takes the markers and quizzes off the timeline.
        /// </summary>
        public void ClearParameters()
        {
            RemoveMarkers(Markers.Keys);
            RemoveQuizzes(Quizzes.Keys);
        }

        public void UpdateDrag(ObjectId currentTrackId, long time) => (_dragTrackId, _dragTime) = (currentTrackId, time);

        public void RippleInsertUpdateDrag(ObjectId currentTrackId, long time) => UpdateDrag(currentTrackId, time);

        public void EndDrag(bool dragSuccess)
        {
            if (dragSuccess && _dragged != null)
            {
                var offset = _dragTime - _mediaBin.MediaStarts.GetValueOrDefault(_dragMediaId);
                _dragged.Where(_mediaBin.MediaStarts.ContainsKey).ToList().ForEach(mediaId => _mediaBin.MoveMedia(mediaId, _dragTrackId, _mediaBin.MediaStarts[mediaId] + offset));
            }
            _dragged = null;
            foreach (var trackId in _temporaryTracks.Where(t => !_mediaBin.MediaTracks.ContainsValue(t)).ToList())
                _mediaBin.Mixer.RemoveTrack(trackId);
            _temporaryTracks.Clear();
        }

        /// <summary>
        /// The tracks a drag adds (one above the active mixer's tracks while the drag is above them)
        /// or marks; those the drag leaves empty are removed when it ends.
        /// </summary>
        private readonly HashSet<ObjectId> _temporaryTracks = new HashSet<ObjectId>();

        public void AddTemporaryTracksForDrag()
        {
            var tracks = _mediaBin.Mixer.TracksOf(ActiveMixerId);
            if (_temporaryTracks.Overlaps(tracks))
                return;
            _mediaBin.Mixer.AddTrack(ActiveMixerId, tracks.Count);
            _temporaryTracks.Add(_mediaBin.Mixer.TracksOf(ActiveMixerId).Last());
        }

        public void MarkTracksAsTemporary(IEnumerable<ObjectId> trackIds) => _temporaryTracks.UnionWith(trackIds);

        /// <summary>
        /// The track gate's locks, which a ripple drag of the playhead leaves alone.
        /// </summary>
        public Dictionary<ObjectId, bool> LockedTracks { get; init; }

        /// <summary>
        /// The playhead's time and the starts of the media at or after it on unlocked tracks when a
        /// ripple drag of the playhead started; none while no such drag goes on.
        /// </summary>
        private (long Time, Dictionary<ObjectId, long> Starts)? _rippleDrag;

        public void PlayheadRippleDragStart() => _rippleDrag = (PlayheadTime, _mediaBin.MediaStarts
            .Where(m => m.Value >= PlayheadTime && !LockedTracks.GetValueOrDefault(_mediaBin.MediaTracks[m.Key])).ToDictionary(m => m.Key, m => m.Value));

        /// <summary>
        /// Each step moves those media as far as the playhead moved since the drag started.
        /// </summary>
        public void PlayheadRippleDragDelta()
        {
            if (_rippleDrag is not { } drag)
                return;
            foreach (var (mediaId, start) in drag.Starts.Where(m => _mediaBin.MediaTracks.ContainsKey(m.Key)))
                _mediaBin.MoveMedia(mediaId, _mediaBin.MediaTracks[mediaId], start + PlayheadTime - drag.Time);
        }

        public void PlayheadRippleDragEnd() => _rippleDrag = null;

        public void SelectMarker(ObjectId markerId, bool isSelected, bool multiple) => _selection.SelectMarker(markerId, isSelected, multiple);

        public void SelectMarker(ObjectId mediaId, ObjectId markerId, bool isSelected, bool multiple) => _selection.SelectMarker(mediaId, markerId, isSelected, multiple);

        public void SelectEffect(ObjectId mediaId, ObjectId effectId, string effectModelName, bool isSelected, bool multiple) => _selection.SelectEffect(mediaId, effectId, effectModelName, isSelected, multiple);

        public HashSet<string> SuppressedAcceleratorTables { get; } = new HashSet<string>();

        public void SuppressAcceleratorTable(string key) => SuppressedAcceleratorTables.Add(key);

        public void ResumeAcceleratorTable(string key) => SuppressedAcceleratorTables.Remove(key);
    }
}
