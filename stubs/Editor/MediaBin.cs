// Stand-in for the native engine's media bin: it keeps the source files added to the project and the
// media placed on the timeline from them (a media id each, on a track of the mixer, with a start and a
// duration), and reads nothing from them but their extension (video, audio or image), so each media
// lasts the same; the callouts the timeline gate places (no file of the bin: a type and a file each),
// moved, duplicated and removed as the other media; the caption media the captions gate places (its
// captions' media, reported as a caption media from the timeline's start, where it stays, to its last
// caption's end; moved between tracks and removed as the other media, its removal told to the captions
// gate first); and the transitions on the tracks (an id each, a second long, at a media's start or
// end, one a side; moved and taken off with their media). Each change is reported as the engine
// does: the bin's items through the media bin gate's UpdateBinItems, the media and transitions placed
// on or taken off, media moved between tracks or in time (or lengthened), and each transition's media,
// start and values (TransitionChanged) through the track gate's events, and the timeline's new
// duration through the timeline gate's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace Editor
{
    public class MediaBin
    {
        public List<string> Sources { get; } = new List<string>();

        /// <summary>
        /// The source file of each media on the timeline, by media id, in the order placed.
        /// </summary>
        public Dictionary<ObjectId, string> TimelineMedia { get; } = new Dictionary<ObjectId, string>();

        /// <summary>
        /// The callouts on the timeline: each one's type and file, by media id.
        /// </summary>
        public Dictionary<ObjectId, (string Type, string File)> Callouts { get; } = new Dictionary<ObjectId, (string Type, string File)>();

        /// <summary>
        /// Gives the id of a new media; the engine counts its ids from one counter.
        /// </summary>
        public Func<ObjectId> NextId { get; set; }

        /// <summary>
        /// The mixers and their tracks, on which the media are placed.
        /// </summary>
        public Mixer Mixer { get; set; }

        /// <summary>
        /// The track each media on the timeline lies on, by media id.
        /// </summary>
        public Dictionary<ObjectId, ObjectId> MediaTracks { get; } = new Dictionary<ObjectId, ObjectId>();

        /// <summary>
        /// The stand-in reads no media's length: each lasts five seconds at the edit rate the editor
        /// starts at (30 units a second).
        /// </summary>
        public const long MediaDuration = 150;

        /// <summary>
        /// The start of each media on the timeline on its track, by media id.
        /// </summary>
        public Dictionary<ObjectId, long> MediaStarts { get; } = new Dictionary<ObjectId, long>();

        /// <summary>
        /// The audio points added to media on the timeline: each one's offsets from its media's start, by media id.
        /// </summary>
        public Dictionary<ObjectId, List<long>> AudioPoints { get; } = new Dictionary<ObjectId, List<long>>();

        /// <summary>
        /// The caption media on the timeline, which the captions gate keeps the captions on: each one's
        /// length, by media id.
        /// </summary>
        public Dictionary<ObjectId, long> CaptionMedia { get; } = new Dictionary<ObjectId, long>();

        /// <summary>
        /// Told of a caption media being taken off the timeline, before its removal is reported.
        /// </summary>
        public Action<ObjectId> CaptionMediaRemoved { get; set; }

        /// <summary>
        /// A caption media lasts as long as it is told, any other media five seconds.
        /// </summary>
        public long DurationOf(ObjectId mediaId) => CaptionMedia.GetValueOrDefault(mediaId, MediaDuration);

        /// <summary>
        /// The end of what the track holds (0 for an empty track).
        /// </summary>
        public long EndOfTrack(ObjectId trackId) => MediaTracks.Where(m => m.Value == trackId).Select(m => MediaStarts[m.Key] + DurationOf(m.Key)).DefaultIfEmpty(0).Max();

        /// <summary>
        /// The timeline lasts until the end of its last media.
        /// </summary>
        public long Duration => MediaStarts.Select(m => m.Value + DurationOf(m.Key)).DefaultIfEmpty(0).Max();

        private void ReportDuration() => Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITimeline.TimelineDurationChanged), new TimelineDurationEventArgs { Duration = Duration });

        /// <summary>
        /// Given the name of the media bin or track gate's event and its arguments on each change;
        /// the engine raises it on the gate.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        private readonly SupportedFileExtensionChecker _extensions = new SupportedFileExtensionChecker();

        public bool IsReady => true;

        public void AddMediaToBin(string[] arrFileName)
        {
            Sources.AddRange(arrFileName);
            foreach (var fileName in arrFileName)
                ReportBinItem(BinItemUpdateType.ItemAdded, fileName);
        }

        public bool IsFileInSourceBin(string fileName) => Sources.Contains(fileName);

        public bool CanAddSourceToProject(string filePath) => File.Exists(filePath);

        /// <summary>
        /// A step capture is a Snagit collection file.
        /// </summary>
        public bool IsSnagxMediaCollection(string filePath) => Path.GetExtension(filePath).ToLower() == ".snagx";

        /// <summary>
        /// Files not yet in the bin are added to it; the media go on the mixer's bottom track (made
        /// when the mixer has none), so no other track is created.
        /// </summary>
        public CreatedObjectIds AddMediaToTimeline(ObjectId mixerId, List<string> fileNames)
        {
            if (Mixer.TracksOf(mixerId).Count == 0)
                Mixer.AddTrack(mixerId, 0);
            return PlaceMedia(Mixer.TracksOf(mixerId)[0], fileNames);
        }

        /// <summary>
        /// Each file's media goes on a track of its own, added above the mixer's tracks.
        /// </summary>
        public void AddMediaToTimelineOnNewTracks(ObjectId mixerId, List<string> fileNames)
        {
            foreach (var fileName in fileNames)
            {
                Mixer.AddTrack(mixerId, Mixer.TracksOf(mixerId).Count);
                PlaceMedia(Mixer.TracksOf(mixerId).Last(), new List<string> { fileName });
            }
        }

        /// <summary>
        /// Places a media of each file on the track, one after another from the start given (else
        /// from the end of what the track holds), adding the files not yet in the bin to it.
        /// </summary>
        public CreatedObjectIds PlaceMedia(ObjectId trackId, IEnumerable<string> fileNames, long? start = null)
        {
            AddMediaToBin(fileNames.Where(f => !IsFileInSourceBin(f)).Distinct().ToArray());
            var created = new CreatedObjectIds();
            foreach (var fileName in fileNames)
            {
                var mediaId = NextId();
                start ??= EndOfTrack(trackId);
                TimelineMedia[mediaId] = fileName;
                MediaTracks[mediaId] = trackId;
                MediaStarts[mediaId] = start.Value;
                created.MediaIds.Add(mediaId);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaAddedToTrack), new MediaAddedToTrackEventArgs
                {
                    TrackId = trackId, MediaId = mediaId, FileName = fileName, DisplayName = Path.GetFileName(fileName),
                    MediaType = TypeOf(fileName), IsOnline = File.Exists(fileName), StartTime = start.Value, Duration = MediaDuration, Stretch = 1
                });
                start += MediaDuration;
            }
            ReportDuration();
            return created;
        }

        /// <summary>
        /// Places a callout on the track at the start given (else at the end of what the track holds).
        /// </summary>
        public void PlaceCallout(ObjectId trackId, (string Type, string File) callout, long? start = null)
        {
            var mediaId = NextId();
            start ??= EndOfTrack(trackId);
            MediaTracks[mediaId] = trackId;
            MediaStarts[mediaId] = start.Value;
            Callouts[mediaId] = callout;
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaAddedToTrack), new MediaAddedToTrackEventArgs
            {
                TrackId = trackId, MediaId = mediaId, FileName = callout.File, DisplayName = callout.Type, StartTime = start.Value,
                MediaType = MediaTypes.Callout, IsOnline = true, Duration = MediaDuration, Stretch = 1
            });
            ReportDuration();
        }

        /// <summary>
        /// Places the captions gate's caption media on the track, from the timeline's start.
        /// </summary>
        public void PlaceCaptionMedia(ObjectId trackId, ObjectId mediaId, long duration)
        {
            MediaTracks[mediaId] = trackId;
            MediaStarts[mediaId] = 0;
            CaptionMedia[mediaId] = duration;
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaAddedToTrack), new MediaAddedToTrackEventArgs
            {
                TrackId = trackId, MediaId = mediaId, DisplayName = CaptionMediaName, MediaType = MediaTypes.Caption, IsOnline = true, Duration = duration, Stretch = 1
            });
            ReportDuration();
        }

        private const string CaptionMediaName = "Captions";

        public void SetCaptionMediaDuration(ObjectId mediaId, long duration)
        {
            if (CaptionMedia[mediaId] == duration)
                return;
            CaptionMedia[mediaId] = duration;
            ReportChanged(mediaId);
            ReportDuration();
        }

        /// <summary>
        /// The transitions on the tracks, by id, each as last reported: its track, the media it joins
        /// (the one it ends as the left media, the one it starts as the right media), name, start and length.
        /// </summary>
        public Dictionary<ObjectId, TransitionChangedArgs> Transitions { get; } = new Dictionary<ObjectId, TransitionChangedArgs>();

        /// <summary>
        /// A transition lasts a second (30 units).
        /// </summary>
        private const long TransitionDuration = 30;

        /// <summary>
        /// The transitions named, and those joined to the media named.
        /// </summary>
        public List<ObjectId> TransitionsOf(IEnumerable<ObjectId> ids) =>
            Transitions.Values.Where(t => ids.Contains(t.MediaId) || ids.Contains(t.LeftMediaId) || ids.Contains(t.RightMediaId)).Select(t => t.MediaId).ToList();

        /// <summary>
        /// Puts a transition of the name at the start or the end of the media, in place of the one
        /// there: reported added to the media's track as a transition media, then changed, naming the
        /// media it joins, as the engine does.
        /// </summary>
        public void AddTransition(ObjectId mediaId, string name, bool atEnd)
        {
            RemoveTransitions(Transitions.Values.Where(t => (atEnd ? t.LeftMediaId : t.RightMediaId) == mediaId).Select(t => t.MediaId).ToList());
            var transition = new TransitionChangedArgs
            {
                TrackId = MediaTracks[mediaId], MediaId = NextId(), Name = name, Type = InteropDependencies.Transitions.TransitionType.Fixed,
                LeftMediaId = atEnd ? mediaId : default, RightMediaId = atEnd ? default : mediaId,
                StartTime = TransitionStart(mediaId, atEnd), Duration = TransitionDuration
            };
            Transitions[transition.MediaId] = transition;
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaAddedToTrack), new MediaAddedToTrackEventArgs
            {
                TrackId = transition.TrackId, MediaId = transition.MediaId, DisplayName = name, MediaType = MediaTypes.TRANSITION, IsOnline = true,
                StartTime = transition.StartTime, Duration = TransitionDuration
            });
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.TransitionChanged), transition);
        }

        private long TransitionStart(ObjectId mediaId, bool atEnd) => MediaStarts[mediaId] + (atEnd ? DurationOf(mediaId) - TransitionDuration : 0);

        /// <summary>
        /// Takes the media and transitions off the timeline, the transitions joined to a media before
        /// it; a ripple moves the later media of each one's track back by its duration, closing the gap.
        /// </summary>
        public void RemoveMedia(IEnumerable<ObjectId> mediaIds, bool ripple = false)
        {
            RemoveTransitions(TransitionsOf(mediaIds.ToList()));
            foreach (var mediaId in mediaIds.Where(MediaTracks.ContainsKey).ToList())
            {
                var duration = DurationOf(mediaId);
                if (CaptionMedia.ContainsKey(mediaId))
                    CaptionMediaRemoved?.Invoke(mediaId);
                TimelineMedia.Remove(mediaId);
                Callouts.Remove(mediaId);
                CaptionMedia.Remove(mediaId);
                MediaTracks.Remove(mediaId, out var trackId);
                MediaStarts.Remove(mediaId, out var start);
                AudioPoints.Remove(mediaId);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaRemovedFromTrack), new MediaRemovedFromTrackEventArgs { TrackId = trackId, MediaId = mediaId });
                if (ripple)
                {
                    foreach (var later in MediaTracks.Where(m => m.Value == trackId && MediaStarts[m.Key] > start).Select(m => m.Key).ToList())
                        SetStart(later, MediaStarts[later] - duration);
                }
            }
            ReportDuration();
        }

        private void RemoveTransitions(List<ObjectId> transitionIds)
        {
            foreach (var transitionId in transitionIds)
            {
                Transitions.Remove(transitionId, out var transition);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaRemovedFromTrack), new MediaRemovedFromTrackEventArgs { TrackId = transition.TrackId, MediaId = transitionId });
            }
        }

        /// <summary>
        /// Moves the media to a track (its own or another) and a start, which is not before the
        /// timeline's start (a caption media stays there, as its captions' times count from it); the
        /// transitions joined to it follow it, reported at its ends.
        /// </summary>
        public void MoveMedia(ObjectId mediaId, ObjectId toTrackId, long start)
        {
            if (!MediaTracks.TryGetValue(mediaId, out var trackId))
                return;
            if (trackId != toTrackId)
            {
                MediaTracks[mediaId] = toTrackId;
                TransitionsOf(new[] { mediaId }).ForEach(t => Transitions[t].TrackId = toTrackId);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaMovedToTrack), new MediaMovedToTrackEventArgs { TrackId = trackId, MediaId = mediaId, ToTrackId = toTrackId });
            }
            SetStart(mediaId, Math.Max(0, start));
            ReportDuration();
        }

        private void SetStart(ObjectId mediaId, long start)
        {
            if (MediaStarts[mediaId] == start || CaptionMedia.ContainsKey(mediaId))
                return;
            MediaStarts[mediaId] = start;
            ReportChanged(mediaId);
            foreach (var transition in TransitionsOf(new[] { mediaId }).Select(t => Transitions[t]))
            {
                transition.StartTime = TransitionStart(mediaId, transition.LeftMediaId == mediaId);
                Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.TransitionChanged), transition);
            }
        }

        private void ReportChanged(ObjectId mediaId)
        {
            var hasFile = TimelineMedia.TryGetValue(mediaId, out var file);
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.ITrack.MediaChangedOnTrack), new MediaChangedOnTrackEventArgs
            {
                TrackId = MediaTracks[mediaId], MediaId = mediaId, StartTimeOnTrack = MediaStarts[mediaId], Duration = DurationOf(mediaId), Stretch = 1,
                DisplayName = hasFile ? Path.GetFileName(file) : Callouts.TryGetValue(mediaId, out var callout) ? callout.Type : CaptionMediaName, IsOnline = !hasFile || File.Exists(file)
            });
        }

        /// <summary>
        /// The media placed from a removed file leave the timeline with it; the stand-in holds no
        /// transfers.
        /// </summary>
        public void RemoveMediaFromBin(List<string> fileNames, List<int> transferIDs)
        {
            RemoveMedia(TimelineMedia.Where(m => fileNames.Contains(m.Value)).Select(m => m.Key));
            RemoveSources(fileNames);
        }

        private void RemoveSources(List<string> fileNames)
        {
            Sources.RemoveAll(fileNames.Contains);
            foreach (var fileName in fileNames)
                ReportBinItem(BinItemUpdateType.ItemRemoved, fileName);
        }

        public MediaTypes TypeOf(string fileName)
        {
            var extension = Path.GetExtension(fileName);
            return _extensions.IsImageExtensionSupported(extension) ? MediaTypes.Image : _extensions.IsAudioExtensionSupported(extension) ? MediaTypes.Audio : MediaTypes.Video;
        }

        private void ReportBinItem(BinItemUpdateType updateType, string fileName)
        {
            var type = TypeOf(fileName);
            Reported?.Invoke(nameof(WPFCommonFiles.Interfaces.IMediaBinGate.UpdateBinItems), new MediaBinItemEventArgs
            {
                UpdateType = updateType, Path = fileName, IsOnline = File.Exists(fileName), FileSize = File.Exists(fileName) ? (ulong)new FileInfo(fileName).Length : 0,
                ItemType = (int)(type == MediaTypes.Image ? BinItemTypes.Image : type == MediaTypes.Audio ? BinItemTypes.Audio : BinItemTypes.Video), HasAudio = type != MediaTypes.Image
            });
        }

        /// <summary>
        /// The files in the bin that no media on the timeline is placed from.
        /// </summary>
        public List<string> GetUnusedMedia() => Sources.Where(s => !TimelineMedia.ContainsValue(s)).ToList();

        public bool CanRemoveUnusedMedia() => GetUnusedMedia().Count > 0;

        public void RemoveUnusedMedia() => RemoveSources(GetUnusedMedia());

        /// <summary>
        /// The stand-in reads nothing from the files, so there is nothing to read again.
        /// </summary>
        public void UpdateMediaSources(List<string> fileNames)
        {
        }

        /// <summary>
        /// A project opened holds its own sources and nothing on the timeline.
        /// </summary>
        public void Open(IEnumerable<string> sources)
        {
            RemoveMedia(MediaTracks.Keys);
            Sources.Clear();
            ReportBinItem(BinItemUpdateType.RemoveAll, string.Empty);
            AddMediaToBin(sources.ToArray());
        }
    }
}
