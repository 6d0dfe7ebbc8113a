// Stand-in for the native engine's captions and speech-to-text gates and its command combiner: the
// captions gate keeps the project's closed captions (each a start, a length and its text, in time
// order, on one caption media, which lies on a track of its own added on top of the main timeline's
// tracks, from the timeline's start to the last caption's end, placed with the first caption and kept
// by the media bin as the timeline's other media); a project opened or made clears them, takes the
// caption media and its track off the timeline and the gate reports itself ready, its accessible fonts
// being the installed font families. A caption is added at the playhead, four seconds long, or after
// the add-after caption (the one last added, split off or moved to) while the captions panel takes
// selection and add-after updates; the gate keeps each caption's text (wrapped in lines of 32
// characters, two a caption, the third line's start being the split point) and length, splits and
// merges captions, moves the playhead to a caption's start and a caption's start to the playhead,
// combines the captions past the playhead, deletes them all and keeps whether the caption media is
// selected, reporting each change through the gate's events as the captions panel reads them, after the
// caption media's placing or new length and before the track gate's caption events (each caption added,
// removed, moved or given a new text, its time counted from the caption media's start), which the
// timeline's caption provider keeps; the caption media removed from the timeline takes its captions
// with it; it exports the captions to SRT and SAMI files and imports them from those (CaptionFiles.cs).
// The engine recognizes no speech and plays nothing, so no speech to text can be applied, a caption
// sync goes no further than its combine, no media has a transcript and no dynamic caption is selected
// or made (a dynamic caption style applied makes none); the combiner keeps whether the commands that
// follow are folded into one undo step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Captions;
using InteropDependencies.Project;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    /// <summary>
    /// What the captions, speech-to-text and dynamic caption gates (through <see cref="GateProxy"/>) answer.
    /// </summary>
    public class CaptionsEngine
    {
        /// <summary>
        /// A new caption's length: four seconds at the editor's 30 time units a second (a frame is a
        /// time unit, as the stand-in reports no other project rates).
        /// </summary>
        public const long DefaultDuration = 120;

        private const int LineLength = 32;
        private const int LinesShown = 2;

        private readonly TimelineGate _timeline;
        private readonly MediaBin _mediaBin;
        private ObjectId _trackId;
        private List<Caption> _captions = new List<Caption>();
        private readonly List<(Caption Caption, long End)> _shown = new List<(Caption, long)>();
        private ObjectId _mediaId;
        private ObjectId _addAfterId;
        private ObjectId _shownAddAfterId;
        private bool _updateSelectionAndAddAfter;
        private bool _mediaSelected;
        private bool _updating;

        private sealed record Caption(ObjectId Id, long Start, long Duration, RichText Text)
        {
            public long End => Start + Duration;
        }

        public CaptionsEngine(TimelineGate timeline, MediaBin mediaBin)
        {
            _timeline = timeline;
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// Set by the engine: the main timeline's mixer, on whose tracks the caption media lies.
        /// </summary>
        public Func<ObjectId> MixerId { get; init; }

        /// <summary>
        /// Set by the engine: the ids it gives its objects (the caption media and each caption).
        /// </summary>
        public Func<ObjectId> NextId { get; init; }

        /// <summary>
        /// Set by the engine: raises the captions gate's event of the given name.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        public bool IsReady { get; private set; }

        /// <summary>
        /// A project opened or made holds no captions, and the caption media and its track leave the
        /// timeline; the gate is then ready.
        /// </summary>
        public void Open()
        {
            _captions.Clear();
            _addAfterId = ObjectId.Null;
            _mediaSelected = false;
            Report();
            if (_mediaBin.CaptionMedia.ContainsKey(_mediaId))
                _mediaBin.RemoveMedia(new[] { _mediaId });
            if (_mediaBin.Mixer.TracksOf(MixerId()).Contains(_trackId))
                _mediaBin.Mixer.RemoveTrack(_trackId);
            _mediaId = _trackId = ObjectId.Null;
            IsReady = true;
            Reported?.Invoke(nameof(ICaptionsGate.GateReady), EventArgs.Empty);
        }

        public List<string> GetADAFontList() => new System.Drawing.Text.InstalledFontCollection().Families.Select(f => f.Name).ToList();

        public bool HasCaptions() => _captions.Count > 0;

        /// <summary>
        /// True while the gate reports its changes, so the panel writes none of them back.
        /// </summary>
        public bool IsUIUpdating() => _updating;

        public void SetShouldUpdateSelectionAndAddAfter(bool value)
        {
            _updateSelectionAndAddAfter = value;
            Report();
        }

        /// <summary>
        /// The caption goes after the add-after caption while the panel takes add-after updates, else
        /// at the playhead; it becomes the add-after caption and its media is selected.
        /// </summary>
        public void AddCaption()
        {
            var after = _updateSelectionAndAddAfter ? Find(_addAfterId) : null;
            var caption = New(after?.End ?? _timeline.PlayheadTime, DefaultDuration, new RichText());
            _captions = _captions.Append(caption).OrderBy(c => c.Start).ToList();
            _addAfterId = caption.Id;
            _mediaSelected = true;
            Report();
            // A caption added after another starts where that one ends: the playhead goes there, so the
            // timeline's caption at the playhead, which the panel selects, is the new one.
            if (caption.Start != _timeline.PlayheadTime)
                _timeline.SetPlayheadTime(caption.Start);
            ReportSelection(caption.Id, CaptionSelectionUpdateType.MediaChange);
        }

        public void ChangeCaptionText(ObjectId captionableMediaId, ObjectId captionKeyframeId, RichText text) => Change(captionKeyframeId, c => c with { Text = text });

        /// <summary>
        /// A caption lasts at least one frame.
        /// </summary>
        public void ChangeCaptionDuration(ObjectId captionableMediaId, ObjectId captionKeyframeId, long duration) => Change(captionKeyframeId, c => c with { Duration = Math.Max(1, duration) });

        public void MoveStartOfCaptionToPlayhead(ObjectId captionableMediaId, ObjectId captionKeyframeId) =>
            Change(captionKeyframeId, c => c with { Start = _timeline.PlayheadTime, Duration = Math.Max(1, c.End - _timeline.PlayheadTime) });

        private void Change(ObjectId captionKeyframeId, Func<Caption, Caption> change)
        {
            var index = _captions.FindIndex(c => c.Id == captionKeyframeId);
            if (index < 0 || change(_captions[index]) is var changed && changed == _captions[index])
                return;
            _captions[index] = changed;
            _captions = _captions.OrderBy(c => c.Start).ToList();
            Report();
        }

        /// <summary>
        /// The playhead goes to the caption's start, which becomes the add-after caption.
        /// </summary>
        public void MovePlayheadToCaptionStart(ObjectId captionableMediaId, ObjectId captionKeyframeId)
        {
            if (Find(captionKeyframeId) is not { } caption)
                return;
            _timeline.SetPlayheadTime(caption.Start);
            _addAfterId = caption.Id;
            Report();
            ReportSelection(caption.Id, CaptionSelectionUpdateType.PlayheadChange);
        }

        public void SelectCaptionMedia(ObjectId captionableMediaId) => SelectMedia(captionableMediaId == _mediaId);

        public void DeselectCaption(ObjectId captionableMediaId)
        {
            if (captionableMediaId == _mediaId)
                SelectMedia(false);
        }

        public bool IsCaptionMediaSelected(ObjectId captionableMediaId) => _mediaSelected && captionableMediaId == _mediaId;

        /// <summary>
        /// The selection change names the caption at the playhead.
        /// </summary>
        private void SelectMedia(bool selected)
        {
            if (_mediaSelected == selected)
                return;
            _mediaSelected = selected;
            var time = _timeline.PlayheadTime;
            ReportSelection(_captions.LastOrDefault(c => c.Start <= time && time < c.End)?.Id ?? ObjectId.Null, CaptionSelectionUpdateType.MediaChange);
        }

        /// <summary>
        /// The lines of the text after the first start after each line break and at the word that
        /// would take a line past its length; the split index is the start of the line past those a
        /// caption shows, -1 for a text that fits.
        /// </summary>
        public int[] WordWrapIndexes(RichText richText, ref int splitIndex)
        {
            splitIndex = SplitIndex(richText);
            return Wraps(richText?.Text ?? string.Empty).ToArray();
        }

        private static int SplitIndex(RichText text) => Wraps(text?.Text ?? string.Empty) is var wraps && wraps.Count >= LinesShown ? wraps[LinesShown - 1] : -1;

        private static List<int> Wraps(string text)
        {
            var wraps = new List<int>();
            var (lineStart, lastSpace) = (0, -1);
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    wraps.Add(lineStart = i + 1);
                    lastSpace = -1;
                }
                else if (text[i] == ' ')
                {
                    lastSpace = i;
                }
                else if (i - lineStart >= LineLength && lastSpace > lineStart)
                {
                    wraps.Add(lineStart = lastSpace + 1);
                    lastSpace = -1;
                }
            }
            return wraps;
        }

        /// <summary>
        /// The caption's text splits at the index and its length at the middle: the text after the
        /// index goes into a new caption, the add-after caption, for the second half.
        /// </summary>
        public void SplitText(ObjectId captionableMediaId, ObjectId captionKeyframeId, int splitIndex) => Split(captionKeyframeId, splitIndex, null, null);

        /// <summary>
        /// As <see cref="SplitText"/>, the length splitting at the playhead.
        /// </summary>
        public void SplitTextAtPlayhead(ObjectId captionableMediaId, ObjectId captionKeyframeId, int splitIndex) => Split(captionKeyframeId, splitIndex, _timeline.PlayheadTime, null);

        /// <summary>
        /// The caption with the text given splits at the middle of its length, and its text at the
        /// word nearest the middle.
        /// </summary>
        public void SplitCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId, RichText captionText)
        {
            var text = captionText.Text;
            var spaces = Enumerable.Range(0, text.Length).Where(i => text[i] == ' ').DefaultIfEmpty(text.Length / 2);
            Split(captionKeyframeId, spaces.OrderBy(i => Math.Abs(i - text.Length / 2)).First(), null, captionText);
        }

        private void Split(ObjectId captionKeyframeId, int splitIndex, long? time, RichText text)
        {
            var index = _captions.FindIndex(c => c.Id == captionKeyframeId);
            if (index < 0 || _captions[index].Duration < 2)
                return;
            var caption = _captions[index];
            text ??= caption.Text;
            if (splitIndex < 0 || splitIndex > text.Text.Length)
                return;
            var at = Math.Clamp(time ?? caption.Start + caption.Duration / 2, caption.Start + 1, caption.End - 1);
            var (end, start) = (splitIndex, splitIndex);
            while (end > 0 && char.IsWhiteSpace(text.Text[end - 1]))
                end--;
            while (start < text.Text.Length && char.IsWhiteSpace(text.Text[start]))
                start++;
            var second = New(at, caption.End - at, CaptionFile.Part(text, start, text.Text.Length));
            _captions[index] = caption with { Duration = at - caption.Start, Text = CaptionFile.Part(text, 0, end) };
            _captions.Insert(index + 1, second);
            _addAfterId = second.Id;
            Report();
        }

        public bool CanMergeWithPreviousCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId) => _captions.FindIndex(c => c.Id == captionKeyframeId) > 0;

        public bool CanMergeWithNextCaption(ObjectId captionableMediaId, ObjectId captionKeyframeId) =>
            _captions.FindIndex(c => c.Id == captionKeyframeId) is var index && index >= 0 && index < _captions.Count - 1;

        public void MergeCaptionWithPrevious(ObjectId captionableMediaId, ObjectId captionKeyframeId) => Merge(_captions.FindIndex(c => c.Id == captionKeyframeId) - 1);

        public void MergeCaptionWithNext(ObjectId captionableMediaId, ObjectId captionKeyframeId)
        {
            if (_captions.FindIndex(c => c.Id == captionKeyframeId) is var index && index >= 0)
                Merge(index);
        }

        /// <summary>
        /// The caption at the index takes the next one's text after its own and lasts until it ends.
        /// </summary>
        private void Merge(int index)
        {
            if (index < 0 || index + 1 >= _captions.Count)
                return;
            var (first, second) = (_captions[index], _captions[index + 1]);
            _captions[index] = first with { Duration = Math.Max(first.End, second.End) - first.Start, Text = CaptionFile.Join(first.Text, second.Text) };
            _captions.RemoveAt(index + 1);
            if (_addAfterId == second.Id)
                _addAfterId = first.Id;
            Report();
        }

        public void DeleteAllCaptions()
        {
            _captions.Clear();
            Report();
        }

        /// <summary>
        /// The captions that start at or after the playhead.
        /// </summary>
        public bool AreThereCaptionsPastPlayhead() => _captions.Any(c => c.Start >= _timeline.PlayheadTime);

        /// <summary>
        /// The captions from the sync's start (the timeline's or the playhead) on become the first of
        /// them, which the playhead goes to where that is allowed.
        /// </summary>
        public void CombineAllCaptionsPastOption(SyncCaptionsStart syncStart, bool allowAdjustPlayhead)
        {
            var from = syncStart == SyncCaptionsStart.Beginning ? 0 : syncStart == SyncCaptionsStart.Playhead ? _timeline.PlayheadTime : long.MaxValue;
            var index = _captions.FindIndex(c => c.Start >= from);
            if (index < 0)
                return;
            while (index + 1 < _captions.Count)
                Merge(index);
            if (allowAdjustPlayhead)
                _timeline.SetPlayheadTime(_captions[index].Start);
        }

        /// <summary>
        /// The captions go to the file, each shown until the next starts, in the format its extension
        /// names (false for another).
        /// </summary>
        public bool ExportCaptions(string filePath) => CaptionFile.Write(filePath, _captions.Select((c, i) => (c.Start, VisibleEnd(i), c.Text)));

        /// <summary>
        /// The captions of the file are added; false for a file that holds none the gate can read.
        /// </summary>
        public bool ImportCaptions(string filePath)
        {
            var read = File.Exists(filePath) ? CaptionFile.Read(filePath, DefaultDuration) : new List<(long Start, long Duration, RichText Text)>();
            _captions = _captions.Concat(read.Select(c => New(c.Start, c.Duration, c.Text))).OrderBy(c => c.Start).ToList();
            Report();
            return read.Count > 0;
        }

        private Caption Find(ObjectId captionKeyframeId) => _captions.FirstOrDefault(c => c.Id == captionKeyframeId);

        /// <summary>
        /// The caption media taken off the timeline (as the editor removes media) takes its captions
        /// with it; the next caption gets a new one.
        /// </summary>
        public void MediaRemoved(ObjectId mediaId)
        {
            if (mediaId != _mediaId)
                return;
            _captions.Clear();
            Report();
            _mediaId = ObjectId.Null;
        }

        /// <summary>
        /// The caption media lasts until the last caption ends; it is placed on its own track (added on
        /// top of the main timeline's tracks where the one it had is gone) while it is not on the timeline.
        /// </summary>
        private void PlaceMedia()
        {
            var end = _captions.Max(c => c.End);
            if (_mediaBin.CaptionMedia.ContainsKey(_mediaId))
            {
                _mediaBin.SetCaptionMediaDuration(_mediaId, end);
                return;
            }
            if (!_mediaBin.Mixer.TracksOf(MixerId()).Contains(_trackId))
            {
                _mediaBin.Mixer.AddTrack(MixerId(), _mediaBin.Mixer.TracksOf(MixerId()).Count);
                _trackId = _mediaBin.Mixer.TracksOf(MixerId()).Last();
            }
            _mediaBin.PlaceCaptionMedia(_trackId, _mediaId, end);
        }

        /// <summary>
        /// A caption as the track gate reports it: its time counts from the caption media's start,
        /// which is the timeline's.
        /// </summary>
        private CaptionAddedEventArgs TrackCaption(Caption caption) => new CaptionAddedEventArgs
        {
            TrackId = _mediaBin.MediaTracks.GetValueOrDefault(_mediaId), MediaId = _mediaId, KeyframeId = caption.Id, Text = caption.Text.Text, Time = caption.Start
        };

        private Caption New(long start, long duration, RichText text)
        {
            if (_mediaId == ObjectId.Null)
                _mediaId = NextId();
            return new Caption(NextId(), Math.Max(0, start), duration, text);
        }

        private long VisibleEnd(int index) => index + 1 < _captions.Count ? Math.Min(_captions[index].End, _captions[index + 1].Start) : _captions[index].End;

        /// <summary>
        /// Reports what changed since the last report: the caption media placed or its new length; all
        /// captions cleared, or each caption removed, added at its place, moved to another place, its text
        /// or its time changed; then the add-after caption, while the panel takes add-after updates (none
        /// otherwise); then the track gate's caption events for those changes.
        /// </summary>
        private void Report()
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                if (_captions.Count > 0)
                    PlaceMedia();
                var trackEvents = new List<(string EventName, EventArgs Args)>();
                var removed = _shown.Where(s => Find(s.Caption.Id) == null).ToList();
                if (removed.Count > 0)
                {
                    var args = new CaptionsRemovedEventArgs();
                    args.Data.AddRange(removed.Select(r => new CaptionRemovedEventArgs { TrackId = _mediaBin.MediaTracks.GetValueOrDefault(_mediaId), MediaId = _mediaId, KeyframeId = r.Caption.Id }));
                    trackEvents.Add((nameof(ITrack.CaptionsRemoved), args));
                }
                if (_captions.Count == 0 && _shown.Count > 0)
                {
                    _shown.Clear();
                    Reported?.Invoke(nameof(ICaptionsGate.ClearAllCaptions), EventArgs.Empty);
                }
                foreach (var caption in removed.Where(_shown.Contains))
                {
                    _shown.Remove(caption);
                    Reported?.Invoke(nameof(ICaptionsGate.CaptionRemoved), new CaptionUIEventArgs { CaptionKeyframeId = caption.Caption.Id });
                }
                for (var i = 0; i < _captions.Count; i++)
                {
                    var (caption, end) = (_captions[i], VisibleEnd(i));
                    var index = _shown.FindIndex(s => s.Caption.Id == caption.Id);
                    if (index < 0)
                    {
                        _shown.Insert(i, (caption, end));
                        Reported?.Invoke(nameof(ICaptionsGate.CaptionAdded), new CaptionAddedUIEventArgs
                        {
                            CaptionableMediaId = _mediaId, CaptionKeyframeId = caption.Id, RichText = caption.Text, SplitIndex = SplitIndex(caption.Text),
                            Frame = caption.Start, EndFrame = end, FullDuration = caption.Duration, Index = i
                        });
                        trackEvents.Add((nameof(ITrack.CaptionAdded), TrackCaption(caption)));
                        continue;
                    }
                    var shown = _shown[index];
                    _shown.RemoveAt(index);
                    _shown.Insert(i, (caption, end));
                    if (index != i)
                        Reported?.Invoke(nameof(ICaptionsGate.CaptionIndexChanged), new CaptionIndexChangedUIEventArgs { CaptionKeyframeId = caption.Id, Index = i });
                    if (shown.Caption.Text != caption.Text)
                    {
                        Reported?.Invoke(nameof(ICaptionsGate.CaptionTextChanged), new CaptionTextChangedUIEventArgs { CaptionKeyframeId = caption.Id, RichText = caption.Text, SplitIndex = SplitIndex(caption.Text) });
                        trackEvents.Add((nameof(ITrack.CaptionKeyframeChanged), new CaptionKeyframeChangedEventArgs { MediaId = _mediaId, KeyframeId = caption.Id, Text = caption.Text.Text }));
                    }
                    if (shown.Caption.Start != caption.Start)
                        trackEvents.Add((nameof(ITrack.CaptionKeyframeMoved), new CaptionKeyframeMovedEventArgs { MediaId = _mediaId, KeyframeId = caption.Id, Time = caption.Start }));
                    if ((shown.Caption.Start, shown.Caption.Duration, shown.End) != (caption.Start, caption.Duration, end))
                        Reported?.Invoke(nameof(ICaptionsGate.CaptionTimeChanged), new CaptionTimeChangedUIEventArgs { CaptionKeyframeId = caption.Id, Frame = caption.Start, EndFrame = end, FullDuration = caption.Duration });
                }
                var addAfterId = _updateSelectionAndAddAfter && Find(_addAfterId) != null ? _addAfterId : ObjectId.Null;
                if (addAfterId != _shownAddAfterId)
                {
                    _shownAddAfterId = addAfterId;
                    Reported?.Invoke(nameof(ICaptionsGate.CaptionAddAfterChanged), new CaptionUIEventArgs { CaptionKeyframeId = addAfterId });
                }
                trackEvents.ForEach(e => _mediaBin.Reported?.Invoke(e.EventName, e.Args));
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// A selection change is reported while the panel takes selection updates, naming the caption
        /// while the caption media is selected.
        /// </summary>
        private void ReportSelection(ObjectId captionKeyframeId, CaptionSelectionUpdateType type)
        {
            if (_updateSelectionAndAddAfter)
                Reported?.Invoke(nameof(ICaptionsGate.CaptionSelectionChanged), new CaptionSelectionChangedUIEventArgs { CaptionKeyframeId = _mediaSelected ? captionKeyframeId : ObjectId.Null, CaptionSelectionUpdateType = type });
        }

        /// <summary>
        /// The speech-to-text gate's: the engine recognizes no speech, so none can be applied.
        /// </summary>
        public bool CanApplySpeechToText() => false;

        public bool HasSelectedAudioMedia() => false;

        /// <summary>
        /// The dynamic caption gate's: the engine makes no dynamic captions, so none is selected.
        /// </summary>
        public bool IsDynamicCaptionSelected() => false;

        public bool MediaHasTranscript(ObjectId mediaId) => false;

        /// <summary>
        /// The engine makes no dynamic caption, so a style applied makes no media.
        /// </summary>
        public CreatedObjectIds AddDynamicCaptionVisualizerCallout(ObjectId trackId, long time, string filePath) => new CreatedObjectIds();
    }

    public class ControlCommandCombiner : IControlCommandCombiner
    {
        public bool IsCombining { get; private set; }

        public void BeginCommandCombining() => IsCombining = true;

        public void EndCommandCombining(bool discardCommands) => IsCombining = false;
    }
}
