// Stand-in for the native engine's timeline edits that the editor's commands (and the shortcuts bound to
// them) reach: the media selected on the timeline (callouts too) are cut or copied to a clipboard that the
// timeline gate keeps, each with its track and its start's offset from the first one's, and pasted at the
// playhead with those offsets, on their own tracks where those are the active mixer's and free there, else
// on a new track above the mixer's tracks (each reported added, as the media bin does); the volume of the
// selected media with audio, the visual properties of the one media selected and the effects on it are
// set, copied and pasted through the properties gate, which keeps them (PropertiesPanel.cs); the audio points
// added to a media are kept by the media bin, and removed from the selected media or the playhead selection.
// The stand-in keeps no stitches or placeholders, lengthens no media (each lasts five seconds) and reads
// no audio stream from a video (reported as video alone), so no stitch is removed, no placeholder added or put in a media's place, no frame extended and no audio unlinked; it
// plays nothing, so it changes no playback speed, and a pause stops what it was told to play.
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using AnimationType = InteropDependencies.Animations.AnimationType;

namespace Editor
{
    public partial class TimelineGate
    {
        /// <summary>
        /// The media last cut or copied: each one's track, its start's offset from the first one's, and
        /// its file or, for a callout, its type and file.
        /// </summary>
        private List<(ObjectId TrackId, long Offset, string File, (string Type, string File)? Callout)> _clipboard = new List<(ObjectId, long, string, (string, string)?)>();

        /// <summary>
        /// The media selected on the timeline that are cut or copied: those placed from files and callouts.
        /// </summary>
        private List<ObjectId> Copyable => _selection.SelectedTimelineMedia().Where(m => _mediaBin.TimelineMedia.ContainsKey(m) || _mediaBin.Callouts.ContainsKey(m)).ToList();

        public bool CanCutAtPlayheadPosition() => Copyable.Count > 0;

        public bool CanCopyAtPlayheadPosition() => Copyable.Count > 0;

        /// <summary>
        /// The media cut are copied, then taken off the timeline as the selected media are removed.
        /// </summary>
        public void CutAtPlayheadPosition()
        {
            var media = Copyable;
            CopyAtPlayheadPosition();
            TrackGate.Remove(_selection, _mediaBin, media, false);
        }

        public void CopyAtPlayheadPosition()
        {
            var media = Copyable;
            if (media.Count == 0)
                return;
            var first = media.Min(m => _mediaBin.MediaStarts[m]);
            _clipboard = media.Select(m => (_mediaBin.MediaTracks[m], _mediaBin.MediaStarts[m] - first, _mediaBin.TimelineMedia.GetValueOrDefault(m),
                _mediaBin.Callouts.TryGetValue(m, out var callout) ? callout : ((string, string)?)null)).ToList();
        }

        public bool CanPaste() => _clipboard.Count > 0;

        /// <summary>
        /// The media of each track copied go on it at the playhead where it is still the active mixer's
        /// and holds nothing there, else together on a new track above the mixer's tracks.
        /// </summary>
        public void PasteAtPlayheadPosition()
        {
            foreach (var copied in _clipboard.GroupBy(c => c.TrackId).ToList())
            {
                var trackId = copied.Key;
                var tracks = _mediaBin.Mixer.TracksOf(ActiveMixerId);
                if (!tracks.Contains(trackId) || copied.Any(c => IsTaken(trackId, PlayheadTime + c.Offset)))
                {
                    _mediaBin.Mixer.AddTrack(ActiveMixerId, tracks.Count);
                    trackId = _mediaBin.Mixer.TracksOf(ActiveMixerId).Last();
                }
                foreach (var c in copied)
                {
                    if (c.Callout is { } callout)
                        _mediaBin.PlaceCallout(trackId, callout, PlayheadTime + c.Offset);
                    else
                        _mediaBin.PlaceMedia(trackId, new[] { c.File }, PlayheadTime + c.Offset);
                }
            }
        }

        /// <summary>
        /// Whether a media on the track lies where one starting at the time would.
        /// </summary>
        private bool IsTaken(ObjectId trackId, long start) =>
            _mediaBin.MediaTracks.Any(m => m.Value == trackId && _mediaBin.MediaStarts[m.Key] < start + MediaBin.MediaDuration && start < _mediaBin.MediaStarts[m.Key] + _mediaBin.DurationOf(m.Key));

        /// <summary>
        /// The volume is the gain of the selected media with audio, which the properties gate keeps.
        /// </summary>
        public bool CanAdjustVolume() => PropertiesPanel.CanAdjustVolume();

        public void SetVolume(double volume) => PropertiesPanel.SetVolume(volume);

        public bool CanCopyVisualProperties() => PropertiesPanel.CanCopyVisualProperties();

        public void CopyVisualProperties() => PropertiesPanel.CopyVisualProperties();

        public bool CanPasteVisualProperties() => PropertiesPanel.CanPasteVisualProperties();

        public void PasteVisualProperties() => PropertiesPanel.PasteVisualProperties();

        public bool CanCopyEffects() => PropertiesPanel.CanCopyEffects();

        public void CopyEffects() => PropertiesPanel.CopyEffects();

        public bool CanPasteEffects() => PropertiesPanel.CanPasteEffects();

        public List<ObjectId> PasteEffects() => PropertiesPanel.PasteEffects();

        /// <summary>
        /// The audio points removed: those of the selected media, or those that lie in the playhead selection.
        /// </summary>
        private List<(ObjectId Media, long Offset)> AudioPointsToRemove(bool usePlayheadSelection) =>
            _mediaBin.AudioPoints.SelectMany(p => p.Value.Select(offset => (Media: p.Key, Offset: offset)))
                .Where(p => usePlayheadSelection
                    ? _mediaBin.MediaStarts.TryGetValue(p.Media, out var start) && start + p.Offset >= SelectionStartTime && start + p.Offset <= SelectionEndTime
                    : _selection.SelectedTimelineMedia().Contains(p.Media))
                .ToList();

        public bool CanRemoveAllAudioPoints(bool usePlayheadSelection) => AudioPointsToRemove(usePlayheadSelection).Count > 0;

        public void RemoveAllAudioPoints(bool usePlayheadSelection)
        {
            foreach (var (media, offset) in AudioPointsToRemove(usePlayheadSelection))
                _mediaBin.AudioPoints[media].Remove(offset);
        }

        /// <summary>
        /// The stand-in makes no placeholders (SmallGates.cs): none is added, and no media is replaced by one.
        /// </summary>
        public void AddPlaceholder(string label, string metaDataIdentifier, int durationMs)
        {
        }

        public void ReplaceSelectedMediaOnTimelineWithPlaceholder(string replacementPlaceholderName)
        {
        }

        /// <summary>
        /// The stand-in reads no streams from the files: a video's media is reported as video alone, so
        /// no media has audio joined to it to unlink.
        /// </summary>
        public bool CanUnlinkAnySelected() => false;
    }

    public partial class TrackGate
    {
        /// <summary>
        /// The stand-in lengthens no media (each lasts five seconds), so no frame is extended.
        /// </summary>
        public bool CanExtendFrameAtPlayhead() => false;

        /// <summary>
        /// The stand-in stitches nothing, so there is no stitch to remove.
        /// </summary>
        public void RemoveAllStitches()
        {
        }

        /// <summary>
        /// An audio point is kept on its media, once at each offset; the stand-in keeps no other keyframes.
        /// </summary>
        public void AddDoubleKeyframeToMedia(ObjectId mediaId, AnimationType type, long offset)
        {
            if (type != AnimationType.Audio || !_mediaBin.MediaStarts.ContainsKey(mediaId))
                return;
            if (!_mediaBin.AudioPoints.TryGetValue(mediaId, out var points))
                _mediaBin.AudioPoints[mediaId] = points = new List<long>();
            if (!points.Contains(offset))
                points.Add(offset);
        }
    }

    public partial class EditorEngine
    {
        /// <summary>
        /// The stand-in plays nothing, so it has no playback speed to change.
        /// </summary>
        public bool CanModifyReversePlaybackSpeed(bool decrease) => false;

        public bool CanModifyForwardPlaybackSpeed(bool decrease) => false;

        public void PausePlayback() => Pause();
    }
}
