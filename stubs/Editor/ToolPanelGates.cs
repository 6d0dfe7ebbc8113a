// Stand-in for the native engine's answers to the editor's tool panels: a callout added at the playhead
// goes on a new track above the mixer's tracks (its type and file kept by the media bin, and shown in its
// section by the properties gate), a transition at the start and at the end of each selected media on the
// timeline (kept by the media bin), a quiz on the one media selected and a behavior or effect on the
// selected media the timeline holds (kept by the properties gate, which shows it in the panel; the effects
// the engine knows are those of its preset files, PresetFiles.cs); an animation added at the playhead goes
// on each selected media on the timeline, a second long and ending at the playhead (the media of each
// kept, which the properties gate's edit-all-animations answer reads); the callout, transition, animation
// and quiz are reported through the track and timeline gates' events. No last callout used is kept, as
// nothing asks for it again. Nothing is rendered: no callout thumbnail is drawn (the callouts panel asks
// for one per callout as it loads), and the zoom scale the animations panel sets changes nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Animations;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public partial class TimelineGate
    {
        /// <summary>
        /// The quizzes added to media: the media each is on, by quiz id.
        /// </summary>
        public Dictionary<ObjectId, ObjectId> MediaQuizzes { get; } = new Dictionary<ObjectId, ObjectId>();

        /// <summary>
        /// The properties gate, which keeps the effects added to media and shows them in the panel.
        /// </summary>
        public PropertiesPanel PropertiesPanel { get; init; }

        /// <summary>
        /// The animations added to media: the media each is on, by animation id.
        /// </summary>
        public Dictionary<ObjectId, ObjectId> Animations { get; } = new Dictionary<ObjectId, ObjectId>();

        public void AddCalloutToTimeline(ObjectId mixerId, string filePath, string typeName, string themeId)
        {
            _mediaBin.Mixer.AddTrack(mixerId, _mediaBin.Mixer.TracksOf(mixerId).Count);
            _mediaBin.PlaceCallout(_mediaBin.Mixer.TracksOf(mixerId).Last(), (typeName, filePath), PlayheadTime);
        }

        /// <summary>
        /// Nothing adds the last callout used again, so the stand-in keeps none.
        /// </summary>
        public void SetLastUsedCallout(string filePath, string fileType)
        {
        }

        /// <summary>
        /// The animation goes on each selected media on the timeline, ending at the playhead (within the
        /// media) after a second's lead-in (30 units), or less where the media starts later.
        /// </summary>
        public void AddAnimationAtPlayhead(CannedAnimationType type)
        {
            foreach (var mediaId in _selection.SelectedTimelineMedia())
            {
                var animationId = _mediaBin.NextId();
                Animations[animationId] = mediaId;
                var end = Math.Clamp(PlayheadTime - _mediaBin.MediaStarts[mediaId], 0, MediaBin.MediaDuration);
                _mediaBin.Reported?.Invoke(nameof(ITrack.AnimationEvent), new AnimationEventArgs
                {
                    TrackId = _mediaBin.MediaTracks[mediaId], MediaId = mediaId, AnimationId = animationId, AnimationType = AnimationType.Visual,
                    EventAction = AnimationEventAction.Add, ParametricEnd = end, ParametricDuration = Math.Min(30, end)
                });
            }
        }

        public bool IsSupportedEffect(string modelName) => PresetFile.Find(modelName) != null;

        /// <summary>
        /// A quiz goes on media when exactly one media on the timeline is selected.
        /// </summary>
        public bool CanAddQuizToSelectedMedia() => _selection.SelectedTimelineMedia().Count == 1;

        public void AddQuizToSelectedMedia()
        {
            if (!CanAddQuizToSelectedMedia())
                return;
            var mediaId = _selection.SelectedTimelineMedia()[0];
            var quizId = _mediaBin.NextId();
            MediaQuizzes[quizId] = mediaId;
            Reported?.Invoke(nameof(ITimeline.QuizAddedToMedia), new ParameterAddedToMediaEventArgs
            {
                MediaId = mediaId, ParamId = quizId, ParamTime = PlayheadTime, ParamText = "Quiz " + (Quizzes.Count + MediaQuizzes.Count)
            });
        }

        public bool IsValidMediaForEffect(ObjectId mediaId, string effectModelName) => _mediaBin.TimelineMedia.ContainsKey(mediaId);

        /// <summary>
        /// The effect goes on each selected media on the timeline through the properties gate, which
        /// reports it as the effect selection; their ids are answered.
        /// </summary>
        public List<ObjectId> AddEffectToSelectedMedia(string effectFilePath) => PropertiesPanel.AddEffectToSelectedMedia(effectFilePath);
    }

    public partial class TrackGate
    {
        public bool IsValidMediaForAddAnimation(ObjectId mediaId) => _mediaBin.MediaTracks.ContainsKey(mediaId);

        public bool IsValidMediaForTransitionSelected() => _selection.SelectedTimelineMedia().Count > 0;

        /// <summary>
        /// The transition goes at the start and at the end of each selected media on the timeline.
        /// </summary>
        public void AddTransitionToSelectedMedias(string transitionName)
        {
            foreach (var mediaId in _selection.SelectedTimelineMedia())
            {
                _mediaBin.AddTransition(mediaId, transitionName, false);
                _mediaBin.AddTransition(mediaId, transitionName, true);
            }
        }
    }

    public partial class EditorEngine
    {
        public void SetZoomScaleValue(int nScale, bool draggingSlider)
        {
        }
    }

    /// <summary>
    /// The thumbnail loader gate (through <see cref="GateProxy"/>): callout thumbnails asked for are not drawn.
    /// </summary>
    public class ThumbnailLoader
    {
        public void GenerateCalloutBitmap(string filePath, string type, int width, int height, string requestSource)
        {
        }

        public void GenerateCalloutBitmap(string filePath, string type, int width, int height, string requestSource, string theme)
        {
        }
    }
}
