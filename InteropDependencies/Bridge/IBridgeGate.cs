using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using InteropDependencies.Playhead;
using InteropDependencies.Thumbnail;

namespace InteropDependencies.Bridge
{
    /// <summary>
    /// Gate to the engine's bridge window: it makes a project from recorded media, previews it with
    /// a chosen layout, look, background, filter and effects, and adds the result to the editor.
    /// </summary>
    public interface IBridgeGate
    {
        event EventHandler<PlayStateChangedEventArgs> PlayStateChanged;

        event EventHandler<PlayTimeChangedEventArgs> PlayTimeChanged;

        event EventHandler<ThumbnailLoadedEventArgs> BackgroundThumbnailLoaded;

        event EventHandler<ThumbnailLoadedEventArgs> FilterThumbnailLoaded;

        /// <summary>
        /// Raised when media with a higher frame rate than the project's is added; the handler
        /// answers through the args.
        /// </summary>
        event EventHandler<HighFrameRateMessageEventArgs> HighFrameRateMediaAdded;

        BridgeCreateProjectStatus CreateProject(string mediaFilePath);

        BridgeCreateProjectStatus CreateProjectFromMultiFiles(string screenFilePath, string cameraFilePath);

        BridgeCreateProjectStatus CreateProjectFromRevMedia(ObjectId mediaId);

        /// <summary>
        /// The project as JSON.
        /// </summary>
        string ProjectJson();

        Size GetBridgeDimensions();

        void SetSize(Size size);

        BitmapSource GetProjectFrame(double width, double height);

        bool HasAudio();

        bool HasMicrophoneAudio();

        bool HasVisualMedia();

        bool HasAnyNonCameraRecordingVisualMedia();

        bool HasScreenRecording();

        bool HasScreenDataRecording();

        bool HasCameraRecording();

        bool CanHaveSmartFocus();

        bool GPUSupportsAIEngine();

        IEnumerable<LayoutInfo> GetLayoutInfos();

        string GetCurrentLayoutId();

        bool SetLayout(string layoutId, BridgeSize size);

        bool LayoutMatchesRevStreamNumber(string layoutId);

        /// <summary>
        /// The ids of the looks on offer.
        /// </summary>
        IEnumerable<string> GetLooks();

        string GetCurrentLook();

        bool SetLook(string lookId, BridgeSize size);

        Task<BitmapSource> GenerateLookThumbnailAsync(string lookId, BridgeSize size);

        string GetCurrentBackground();

        void SetBackground(string backgroundFilePath);

        IEnumerable<(string Name, Color Value)> GetBackgroundColorNamesAndValues(string path);

        /// <summary>
        /// The thumbnail arrives through <see cref="BackgroundThumbnailLoaded"/>.
        /// </summary>
        void LoadBackgroundThumbnail(string backgroundFilePath);

        string GetCurrentFilter();

        void ApplyFilter(string filterFilePath);

        /// <summary>
        /// The thumbnail arrives through <see cref="FilterThumbnailLoaded"/>.
        /// </summary>
        void LoadFilterThumbnail(string filterFilePath);

        List<string> GetAppliedEffects();

        List<string> GetAppliedScreenEffects();

        List<string> GetAppliedCameraEffects();

        void ToggleEffect(string effectName);

        void ToggleScreenEffect(string effectName);

        void ToggleCameraEffect(string effectName);

        void ToggleAudioEffect(string effectName);

        void InitializePreviewWin(IntPtr hwndHost, int width, int height);

        void ResizePreviewWin(int width, int height);

        IntPtr GetPreviewCanvas();

        void DestroyPreviewWin();

        /// <summary>
        /// The project length, in frames.
        /// </summary>
        long Duration();

        bool IsPlaying();

        void Play();

        void Pause();

        void Seek(long time);

        /// <summary>
        /// Adds the bridge project to the editor; as one media when <paramref name="useMediaInProject"/> is set.
        /// </summary>
        void AddToTimeline(bool useMediaInProject);

        void ReplaceRevMediaOnTimeline(ObjectId mediaId);

        void BridgeWindowClosing();
    }
}
