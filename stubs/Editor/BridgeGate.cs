// Stand-in for the native engine's bridge (Rev) gate: it makes a project of the media files it is
// given (a recording, or a screen and camera pair) and keeps them, their size, the effects toggled,
// the filter applied (a filter file the editor lists; no thumbnail is drawn) and whether it plays;
// adding the project to the editor places its media on the timeline. The engine's rendering
// work is not done: no layouts, looks or backgrounds are offered and no media is drawn (a project
// frame asked for is a plain black one of the size asked, as no background is set); no media
// length is read (a project lasts the stand-in's media length).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using InteropDependencies;
using InteropDependencies.Bridge;
using MediaTypes = InteropDependencies.Media.MediaTypes;

namespace Editor
{
    /// <summary>
    /// What the bridge gate (<see cref="IBridgeGate"/>, through <see cref="GateProxy"/>) answers.
    /// </summary>
    public class BridgeProject
    {
        private readonly MediaBin _mediaBin;
        private readonly System.Func<ObjectId> _mainMixerId;
        private readonly List<string> _media = new List<string>();
        private string _screenFile;
        private string _cameraFile;
        private Size _size = new Size(1920, 1080);
        private bool _isPlaying;
        private string _filter = string.Empty;
        private readonly List<string> _effects = new List<string>();
        private readonly List<string> _screenEffects = new List<string>();
        private readonly List<string> _cameraEffects = new List<string>();
        private readonly List<string> _audioEffects = new List<string>();

        public BridgeProject(MediaBin mediaBin, System.Func<ObjectId> mainMixerId)
        {
            _mediaBin = mediaBin;
            _mainMixerId = mainMixerId;
        }

        public BridgeCreateProjectStatus CreateProject(string mediaFilePath) => Create(new[] { mediaFilePath }, null, null);

        /// <summary>
        /// The first file is the screen recording, the second the camera's.
        /// </summary>
        public BridgeCreateProjectStatus CreateProjectFromMultiFiles(string screenFilePath, string cameraFilePath) =>
            Create(new[] { screenFilePath, cameraFilePath }, screenFilePath, cameraFilePath);

        /// <summary>
        /// The project of a media on the timeline is made of the file it was placed from.
        /// </summary>
        public BridgeCreateProjectStatus CreateProjectFromRevMedia(ObjectId mediaId)
        {
            if (!_mediaBin.TimelineMedia.TryGetValue(mediaId, out var file))
                return BridgeCreateProjectStatus.FailedLoadingMedia;
            return Create(new[] { file }, null, null);
        }

        /// <summary>
        /// A missing file can't be loaded; a recorder's recording (.trec) is a screen recording.
        /// </summary>
        private BridgeCreateProjectStatus Create(string[] files, string screenFile, string cameraFile)
        {
            BridgeWindowClosing();
            if (files.Any(f => !File.Exists(f)))
                return BridgeCreateProjectStatus.FailedLoadingMedia;
            _media.AddRange(files);
            _screenFile = screenFile ?? files.FirstOrDefault(f => Path.GetExtension(f).ToLower() == ".trec");
            _cameraFile = cameraFile;
            return BridgeCreateProjectStatus.Success;
        }

        public string ProjectJson() => ProjectFile.Json(_media);

        public Size GetBridgeDimensions() => _size;

        public void SetSize(Size size) => _size = size;

        /// <summary>
        /// The stand-in renders no media and sets no background, so the project's frame is a black one
        /// of the size asked.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource GetProjectFrame(double width, double height) => ProjectGate.PlainFrame(width, height, 0, 0, 0);

        public bool HasAudio() => _media.Any(f => _mediaBin.TypeOf(f) != MediaTypes.Image);

        /// <summary>
        /// A recording's sound is its microphone's.
        /// </summary>
        public bool HasMicrophoneAudio() => HasAudio() && (HasScreenRecording() || HasCameraRecording());

        public bool HasVisualMedia() => _media.Any(f => _mediaBin.TypeOf(f) != MediaTypes.Audio);

        public bool HasAnyNonCameraRecordingVisualMedia() => _media.Any(f => f != _cameraFile && _mediaBin.TypeOf(f) != MediaTypes.Audio);

        public bool HasScreenRecording() => _screenFile != null;

        /// <summary>
        /// The recorder's recording holds the cursor data beside the screen.
        /// </summary>
        public bool HasScreenDataRecording() => _screenFile != null && Path.GetExtension(_screenFile).ToLower() == ".trec";

        public bool HasCameraRecording() => _cameraFile != null;

        /// <summary>
        /// Smart focus follows the recorded cursor.
        /// </summary>
        public bool CanHaveSmartFocus() => HasScreenDataRecording();

        /// <summary>
        /// The stand-in has no AI engine.
        /// </summary>
        public bool GPUSupportsAIEngine() => false;

        // Layouts, looks and backgrounds are rendered by the engine: none is offered, so none is
        // current and none can be set.
        public IEnumerable<LayoutInfo> GetLayoutInfos() => Enumerable.Empty<LayoutInfo>();

        public string GetCurrentLayoutId() => string.Empty;

        public bool SetLayout(string layoutId, BridgeSize size) => false;

        public bool LayoutMatchesRevStreamNumber(string layoutId) => false;

        public IEnumerable<string> GetLooks() => Enumerable.Empty<string>();

        public string GetCurrentLook() => string.Empty;

        public bool SetLook(string lookId, BridgeSize size) => false;

        public string GetCurrentBackground() => string.Empty;

        public IEnumerable<(string Name, System.Windows.Media.Color Value)> GetBackgroundColorNamesAndValues(string path) => Enumerable.Empty<(string, System.Windows.Media.Color)>();

        public string GetCurrentFilter() => _filter;

        /// <summary>
        /// Applying the filter applied takes it off, as the editor's selection does.
        /// </summary>
        public void ApplyFilter(string filterFilePath) => _filter = _filter == filterFilePath ? string.Empty : filterFilePath;

        /// <summary>
        /// The stand-in draws no thumbnail, so none is reported loaded.
        /// </summary>
        public void LoadFilterThumbnail(string filterFilePath)
        {
        }

        public List<string> GetAppliedEffects() => _effects.ToList();

        public List<string> GetAppliedScreenEffects() => _screenEffects.ToList();

        public List<string> GetAppliedCameraEffects() => _cameraEffects.ToList();

        public void ToggleEffect(string effectName) => Toggle(_effects, effectName);

        public void ToggleScreenEffect(string effectName) => Toggle(_screenEffects, effectName);

        public void ToggleCameraEffect(string effectName) => Toggle(_cameraEffects, effectName);

        public void ToggleAudioEffect(string effectName) => Toggle(_audioEffects, effectName);

        private static void Toggle(List<string> effects, string effectName)
        {
            if (!effects.Remove(effectName))
                effects.Add(effectName);
        }

        /// <summary>
        /// The project lasts as long as its media do on the timeline (each placed for the stand-in's
        /// media length, side by side on tracks of their own); none, no length.
        /// </summary>
        public long Duration() => _media.Count == 0 ? 0 : MediaBin.MediaDuration;

        public bool IsPlaying() => _isPlaying;

        public void Play() => _isPlaying = true;

        public void Pause() => _isPlaying = false;

        /// <summary>
        /// The project's media go on the main timeline, each on a track of its own; the stand-in makes
        /// no Rev media, so they are placed as they are whether or not they were to be one media.
        /// </summary>
        public void AddToTimeline(bool useMediaInProject) => _mediaBin.AddMediaToTimelineOnNewTracks(_mainMixerId(), _media.ToList());

        /// <summary>
        /// The media the project was made from gives way, on its track, to the project's media.
        /// </summary>
        public void ReplaceRevMediaOnTimeline(ObjectId mediaId)
        {
            if (!_mediaBin.MediaTracks.TryGetValue(mediaId, out var trackId))
                return;
            _mediaBin.RemoveMedia(new[] { mediaId });
            _mediaBin.PlaceMedia(trackId, _media.ToList());
        }

        /// <summary>
        /// The window's project ends with it.
        /// </summary>
        public void BridgeWindowClosing()
        {
            _media.Clear();
            _screenFile = _cameraFile = null;
            _isPlaying = false;
            _filter = string.Empty;
            _effects.Clear();
            _screenEffects.Clear();
            _cameraEffects.Clear();
            _audioEffects.Clear();
        }
    }
}
