// Stand-in for the native engine that hosts the editor: it creates the gates the editor's classes
// call, keeps what they are told in memory (the projects opened, the media added to the bin and the
// timeline, the selection, its configuration) and renders and plays nothing; a project opened or made
// resets the properties panel and the captions; its crash handler tells the editor of a crash.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using SystemWrapper.Microsoft.Win32;
using TorroTro;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Updater;
using WPFSharedFiles.DeploymentTool;

namespace Editor
{
    /// <summary>
    /// Holds the engine's gates and hands a launch's arguments on to the editor's handler. It is also
    /// what the editor interop's calls reach (through <see cref="GateProxy"/>).
    /// </summary>
    public partial class EditorEngine
    {
        public EditorEngine(string dataFolder)
        {
            ProgramInfoGate = new ProgramInfoGate(dataFolder);
            MediaBinGate = GateProxy.Create<IMediaBinGate>(MediaBin);
            ConfigFilePath = Path.Combine(dataFolder, "Config.json");
            EditorConfig = new EditorConfig(new UpdaterConfig(new DeploymentSwitchProvider(new RegistryWrap())), ConfigFilePath);
            LoadConfig();
            Renderer = new Renderer(NativeConfigGate, ProgramInfoGate);
            MediaBin.NextId = Mixer.NextId;
            MediaBin.Mixer = Mixer;
            MediaBin.Reported = (eventName, e) =>
            {
                GateProxy.Raise(MediaBinGate, eventName, e);
                if (_track != null)
                    GateProxy.Raise(_track, eventName, e);
                if (_timeline != null)
                    GateProxy.Raise(_timeline, eventName, e);
            };
            Selection = new Selection(MediaBin);
            SelectionGate = GateProxy.Create<ISelectionGate>(Selection);
            Selection.Reported = (eventName, e) =>
            {
                GateProxy.Raise(SelectionGate, eventName, e);
                if (_timeline != null)
                    GateProxy.Raise(_timeline, eventName, e);
                // The properties panel shows the media, markers, quizzes or transitions now selected.
                if (eventName is nameof(ISelectionGate.MediaSelectionChanged) or nameof(ISelectionGate.MarkerSelectionChanged) or nameof(ITimeline.QuizSelectionChanged)
                    or nameof(ITimeline.MediaQuizSelectionChanged) or nameof(ITimeline.TransitionSelectionChanged))
                    PropertiesPanel.ForceUIUpdate();
            };
            PropertiesPanel = new PropertiesPanel(Selection, MediaBin) { ProgramInfoGate = ProgramInfoGate, Loudness = LoudnessNormalizationGate };
            PropertiesPanel.Reported = (eventName, e) =>
            {
                if (_properties != null)
                    GateProxy.Raise(_properties, eventName, e);
            };
            AssetLibrary.AddToTimeline = files => MediaBin.AddMediaToTimeline(MainMixerId, files);
            AssetLibrary.SelectedMedia = () => Selection.SelectedTimelineMedia().Where(MediaBin.TimelineMedia.ContainsKey).ToDictionary(m => m, m => MediaBin.TimelineMedia[m]);
            TrackGate = new TrackGate(Selection, MediaBin) { CrashHandler = CrashHandler };
            TimelineGate = new TimelineGate(Selection, MediaBin) { PropertiesPanel = PropertiesPanel, LockedTracks = TrackGate.LockedTracks };
            _captionsEngine = new CaptionsEngine(TimelineGate, MediaBin) { NextId = Mixer.NextId, MixerId = () => MainMixerId, Reported = (eventName, e) => { if (_captions != null) GateProxy.Raise(_captions, eventName, e); } };
            MediaBin.CaptionMediaRemoved = _captionsEngine.MediaRemoved;
            PropertiesPanel.Timeline = TimelineGate;
            PropertiesPanel.Dimensions = () => ((int)EditingDimensionsDlgGate.GetCurrentDimensions().Width, (int)EditingDimensionsDlgGate.GetCurrentDimensions().Height);
            TimelineGate.Reported = (eventName, e) =>
            {
                if (_timeline != null)
                    GateProxy.Raise(_timeline, eventName, e);
                // The properties gate keeps each quiz added, named as reported, until it is removed
                // (from the timeline or its media).
                if (e is WPFCommonFiles.ParameterAddedToTimelineEventArgs added && (eventName is nameof(ITimeline.QuizAddedToTimeline) or nameof(ITimeline.QuizAddedToMedia)))
                    PropertiesPanel.Quizzes[added.ParamId] = new WPFCommonFiles.QuizEventArgs { ID = (long)added.ParamId, QuizName = added.ParamText };
                if (e is WPFCommonFiles.ParameterRemovedFromTimelineEventArgs removed)
                    PropertiesPanel.Quizzes.Remove(removed.ParamId);
            };
        }

        public EditorState EditorState { get; } = new EditorState();

        /// <summary>
        /// The engine's configuration file in its data folder: its own entries and the editor
        /// configuration's sections, written when the editor closes and read at the next start.
        /// </summary>
        public string ConfigFilePath { get; }

        public void SaveConfig()
        {
            var file = new System.Text.Json.Nodes.JsonObject();
            NativeConfigGate.Save(file);
            EditorConfig.Save(file);
            ConfigFile.Write(ConfigFilePath, file);
        }

        /// <summary>
        /// Reads the engine's own entries again from the configuration file.
        /// </summary>
        public void LoadConfig() => NativeConfigGate.Load(ConfigFile.Read(ConfigFilePath));

        /// <summary>
        /// The main window's handle, which the engine hosts its canvas in.
        /// </summary>
        public System.IntPtr EditorWnd { get; private set; }

        public void SetEditorWnd(System.IntPtr mainWindowHandle) => EditorWnd = mainWindowHandle;

        /// <summary>
        /// The stand-in keeps no unsaved changes it would ask about, so the editor may close.
        /// </summary>
        public bool CanClose() => true;

        /// <summary>
        /// The engine's part of closing: the player stops.
        /// </summary>
        public void CleanUp() => StopPlayer();

        /// <summary>
        /// The stand-in draws no canvas and holds no drag or popup that leaving the window would end.
        /// </summary>
        public void WindowDeactivated()
        {
        }

        /// <summary>
        /// Set by the start to the identity service's cache of the signed-in user's profile
        /// (AccountController.CacheUserProfile), which the engine calls when the editor closes.
        /// </summary>
        public System.Action UserProfileCache { get; set; }

        public void CacheUserProfile() => UserProfileCache?.Invoke();

        public ProgramInfoGate ProgramInfoGate { get; }

        public UrlLauncherGate UrlLauncherGate { get; } = new UrlLauncherGate();

        public RegistrationGate RegistrationGate { get; } = new RegistrationGate();

        public MediaBin MediaBin { get; } = new MediaBin();

        public IMediaBinGate MediaBinGate { get; }

        public CanvasGate CanvasGate { get; } = new CanvasGate();

        public EditorConfig EditorConfig { get; }

        public ZipFileInspector ZipFileInspector { get; } = new ZipFileInspector();

        /// <summary>
        /// The updater library's client of the update server, which the update service checks through.
        /// </summary>
        public UpdateServerUpdater Updater { get; } = new UpdateServerUpdater();

        public AnalyticsGate AnalyticsGate { get; } = new AnalyticsGate();

        public CrashHandler CrashHandler { get; } = new CrashHandler();

        public NativeConfigGate NativeConfigGate { get; } = new NativeConfigGate();

        public Renderer Renderer { get; }

        public FileInfoProviderGate FileInfoProviderGate { get; } = new FileInfoProviderGate();

        public CursorElevationGate CursorElevationGate { get; } = new CursorElevationGate();

        public ControlCommandCombiner ControlCommandCombiner { get; } = new ControlCommandCombiner();

        /// <summary>
        /// Set by the start once the editor's update service is initialized; the engine's update check
        /// (which the editor asks for at startup) is handed to it.
        /// </summary>
        public ICamtasiaUpdateService UpdateService { get; set; }

        public void CheckForUpdates(bool alwaysShow)
        {
            UpdateService?.CheckForUpdatesAsync();
        }

        private IEditorInterop _editorInterop;

        /// <summary>
        /// The editor interop's members carry WPF types, so it is made on first use, where WPF runs.
        /// </summary>
        public IEditorInterop EditorInterop => _editorInterop ??= GateProxy.Create<IEditorInterop>(this);

        /// <summary>
        /// The gates the editor's composition registers for their interfaces, but for the editor
        /// interop, the bridge gate, the waveform store and the thumbnail gate, which carry WPF types;
        /// <see cref="AllGates"/> adds them.
        /// </summary>
        public IEnumerable<object> Gates => new object[] { EditorState, ProgramInfoGate, UrlLauncherGate, RegistrationGate, MediaBinGate, CanvasGate, EditorConfig, ZipFileInspector, Updater, AnalyticsGate, CrashHandler, NativeConfigGate, FileInfoProviderGate, CursorElevationGate, ControlCommandCombiner, VoiceNarrationGate, AssetServiceGate, AudioSynchronizerGate, MediaPreviewManager, ExporterGate, PostProductionGate, ProjectInfoGate, SelectionGate, LicenseState, AddOnsLibraryGate, OnboardingGate, ResourcesGate, CursorClickGate, PlaceholderMediaGate, ProjectEditRateGate, LoudnessNormalizationGate, AudioAnalyzerGate, GetInProductMessageProviderGate(), GetDebugDialogProviderGate(), GateProxy.Create<InteropDependencies.Project.IProjectPathProvider>(this) }.Concat(Renderer.Functions);

        /// <summary>
        /// The bridge gate carries WPF types and the editor interop hands it out by no method of its
        /// own, so it is registered beside the interop.
        /// </summary>
        public IEnumerable<object> AllGates => Gates.Append(EditorInterop).Append(BridgeGate).Append(WaveformStore).Append(GetThumbnailLoaderGate());

        // The engine's gates that the editor interop hands out by no method of its own, each answering
        // through GateProxy: they keep event subscriptions and refuse the rest, as the stand-in holds
        // no asset service or audio; the media preview keeps only whether it was told to play
        // (SmallGates.cs); the exporter, post-production and project info gates answer from
        // ProjectGates.cs.
        public InteropDependencies.AssetService.IAssetServiceGate AssetServiceGate { get; } = GateProxy.Create<InteropDependencies.AssetService.IAssetServiceGate>(new object());

        public InteropDependencies.AudioSynchronizer.IAudioSynchronizerGate AudioSynchronizerGate { get; } = GateProxy.Create<InteropDependencies.AudioSynchronizer.IAudioSynchronizerGate>(new object());

        public InteropDependencies.Preview.IMediaPreviewManager MediaPreviewManager { get; } = GateProxy.Create<InteropDependencies.Preview.IMediaPreviewManager>(new MediaPreview());

        public InteropDependencies.Production.IExporterGate ExporterGate { get; } = GateProxy.Create<InteropDependencies.Production.IExporterGate>(new ExportPreparation());

        public Production Production { get; } = new Production();

        public InteropDependencies.Production.IPostProductionGate PostProductionGate => _postProduction ??= GateProxy.Create<InteropDependencies.Production.IPostProductionGate>(Production);

        private InteropDependencies.Production.IPostProductionGate _postProduction;

        public InteropDependencies.Project.IProjectInfoGate ProjectInfoGate => _projectInfo ??= GateProxy.Create<InteropDependencies.Project.IProjectInfoGate>(new ProjectInfo(MediaBin, TimelineGate, _captionsEngine));

        private InteropDependencies.Project.IProjectInfoGate _projectInfo;

        /// <summary>
        /// The media and markers selected on the timeline, which the selection gate answers from.
        /// </summary>
        public Selection Selection { get; }

        public ISelectionGate SelectionGate { get; }

        private InteropDependencies.Bridge.IBridgeGate _bridge;

        /// <summary>
        /// The bridge gate carries WPF types, so it is made on first use.
        /// </summary>
        public InteropDependencies.Bridge.IBridgeGate BridgeGate => _bridge ??= GateProxy.Create<InteropDependencies.Bridge.IBridgeGate>(new BridgeProject(MediaBin, () => MainMixerId));

        private WaveformProvider _waveformProvider;

        /// <summary>
        /// The waveform store's gate names the timeline's media view models (WPF types), so it is made on first use.
        /// </summary>
        public object WaveformStore => _waveformProvider ??= new WaveformProvider();

        /// <summary>
        /// Set by the start once the editor's handler exists; the engine gives it each launch's arguments.
        /// </summary>
        public IEditorCommandLineArgHandler CommandLineArgHandler { get; set; }

        public void HandOnArgs(string[] args)
        {
            CommandLineArgHandler?.HandleArgs(args);
        }

        /// <summary>
        /// Every project file opened, in order; a new project adds an empty name.
        /// </summary>
        public List<string> OpenedProjects { get; } = new List<string>();

        public bool CurrentIsTemplate { get; private set; }

        /// <summary>
        /// The project open in the engine: empty for a new project and for one made from a template.
        /// </summary>
        public string ProjectFilePath { get; private set; } = string.Empty;

        public bool PrepareForProjectLoad(string filePath) => true;

        public bool VerifyOpeningNewProject() => true;

        public bool NewProject() => OpenProject(string.Empty, false);

        public bool OpenProject(string filePath, bool isTemplate)
        {
            CurrentIsTemplate = isTemplate;
            OpenedProjects.Add(filePath);
            ProjectFilePath = isTemplate ? string.Empty : filePath;
            if (!string.IsNullOrEmpty(ProjectFilePath))
            {
                RecentProjects.Remove(ProjectFilePath);
                RecentProjects.Insert(0, ProjectFilePath);
            }
            Selection.ClearSelection(InteropDependencies.Timeline.ClearSelectionFlags.None);
            TimelineGate.ClearParameters();
            _captionsEngine.Open();
            MediaBin.Open(string.IsNullOrEmpty(filePath) ? new List<string>() : ProjectFile.Sources(filePath));
            ReportMainMixer();
            // The stand-in loads at once, so the load's progress is reported complete.
            if (_project != null)
                GateProxy.Raise(_project, nameof(IProjectGate.ProjectLoadProgress), new WPFCommonFiles.ProjectLoadProgressEventArgs(100));
            // The editor is told the project's file name (none for a new project or a template).
            if (_editorInterop != null)
                GateProxy.Raise(_editorInterop, nameof(IEditorInterop.ProjectFileNameChanged), new WPFCommonFiles.ProjectFileNameChangedEventArgs { ProjectFileName = ProjectFilePath, IsTemplate = isTemplate });
            // The properties panel is reset for the project.
            if (_properties != null)
                GateProxy.Raise(_properties, nameof(IPropertiesPanel.PropertiesPanelReset), System.EventArgs.Empty);
            return true;
        }

        public string GetProjectFilePath() => ProjectFilePath;

        /// <summary>
        /// The project files opened, the most recent first; templates are not among them.
        /// </summary>
        public List<string> RecentProjects { get; } = new List<string>();

        public List<string> GetRecentProjects() => RecentProjects.ToList();

        public List<string> GetRecentRecordings() => RecentRecordings.ToList();

        /// <summary>
        /// The recordings the editor was last given, the most recent first.
        /// </summary>
        public List<string> RecentRecordings { get; } = new List<string>();

        public bool UpdateRecentRecording(string strPath)
        {
            RecentRecordings.Remove(strPath);
            RecentRecordings.Insert(0, strPath);
            return true;
        }

        /// <summary>
        /// The project's source files: every file in the bin, or only those of the media on the timeline.
        /// </summary>
        public List<string> GetProjectSourceFiles(bool shouldIncludeAllMedia) => shouldIncludeAllMedia ? MediaBin.Sources.ToList() : MediaBin.TimelineMedia.Values.Distinct().ToList();

        public string GetProjectAsString() => ProjectFile.Json(MediaBin.Sources);

        /// <summary>
        /// Rewrites the project file (an unzipped project just opened) with the bin's sources, each
        /// relative to the project's folder where it lies in it, so the folder stands alone.
        /// </summary>
        public void UpdateProjectFileToBeStandalone(string filePath)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            File.WriteAllText(filePath, ProjectFile.Json(MediaBin.Sources.Select(s => Path.GetFullPath(s).StartsWith(folder + Path.DirectorySeparatorChar) ? Path.GetRelativePath(folder, s) : s)));
        }

        /// <summary>
        /// Writes the project with each source under the name the map gives it.
        /// </summary>
        public WPFCommonFiles.DataTypes.SaveProjectStatus SaveProjectForZipping(string projectFilePath, bool shouldIncludeAllMedia, Dictionary<string, string> fileToModifiedFileNames)
        {
            File.WriteAllText(projectFilePath, ProjectFile.Json(GetProjectSourceFiles(shouldIncludeAllMedia).Select(f => fileToModifiedFileNames.TryGetValue(f, out var name) ? name : f)));
            return WPFCommonFiles.DataTypes.SaveProjectStatus.SaveProjectStatusSuccess;
        }

        /// <summary>
        /// The stand-in auto-saves nothing, so no unsaved project is left to recover.
        /// </summary>
        public bool HasRecoveredAutoSavedProject() => false;

        /// <summary>
        /// The engine's auto-save folder (in its data folder) is opened through the shell.
        /// </summary>
        public void OpenAutoSaveFolder() => System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ProgramInfoGate.GetAutoSaveFolder()) { UseShellExecute = true });

        /// <summary>
        /// The engine's Google Drive picker is a window of its own, which the stand-in does not have:
        /// none is shown and no media is added.
        /// </summary>
        public void ShowGoogleDriveImportDialog()
        {
        }

        /// <summary>
        /// The stand-in's project file holds only its source bin, so a project has no metadata.
        /// </summary>
        public string ReadProjectMetaData(string id) => string.Empty;

        /// <summary>
        /// The engine's folder browser, as a user who confirms the folder shown: it answers the
        /// folder it was opened on.
        /// </summary>
        public string OpenBrowseForFolder(System.IntPtr handle, string browseFolder) => browseFolder;

        // The editor interop is also the engine's configuration gate: it reads and writes the stand-in's configuration.
        public bool GetNativeConfigBoolValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigBoolValue(type);

        public void SetNativeConfigBoolValue(InteropDependencies.Registry.NativeConfigType type, bool value) => NativeConfigGate.SetNativeConfigBoolValue(type, value);

        public int GetNativeConfigIntValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigIntValue(type);

        public void SetNativeConfigIntValue(InteropDependencies.Registry.NativeConfigType type, int value) => NativeConfigGate.SetNativeConfigIntValue(type, value);

        public int GetNativeConfigDefaultIntValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigDefaultIntValue(type);

        public double GetNativeConfigDoubleValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigDoubleValue(type);

        public void SetNativeConfigDoubleValue(InteropDependencies.Registry.NativeConfigType type, double value) => NativeConfigGate.SetNativeConfigDoubleValue(type, value);

        public string GetNativeConfigStringValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigStringValue(type);

        public void SetNativeConfigStringValue(InteropDependencies.Registry.NativeConfigType type, string value) => NativeConfigGate.SetNativeConfigStringValue(type, value);

        public string GetNativeConfigDefaultStringValue(InteropDependencies.Registry.NativeConfigType type) => NativeConfigGate.GetNativeConfigDefaultStringValue(type);

        /// <summary>
        /// The AI content labelling that productions are to carry, as the editor last set it; the
        /// stand-in produces nothing, so nothing is labelled.
        /// </summary>
        public (ObsaDex.Luma.AIContentLabelingPolicy Policy, string ContentCredentialsServiceBaseUrl, System.Func<string> AccessTokenProvider) AIContentLabelingSettings { get; private set; }

        public void SetAIContentLabelingSettings(ObsaDex.Luma.AIContentLabelingPolicy policy, string contentCredentialsServiceBaseUrl, System.Func<string> accessTokenProviderFunc) => AIContentLabelingSettings = (policy, contentCredentialsServiceBaseUrl, accessTokenProviderFunc);

        /// <summary>
        /// Whether the editor asked for the frame-rate overlay; the stand-in draws no frames.
        /// </summary>
        public bool ShowingFPSOverlay { get; private set; }

        public void ShowFPSOverlay(bool show) => ShowingFPSOverlay = show;

        public bool CanProduceTimeline() => MediaBin.TimelineMedia.Count > 0;

        /// <summary>
        /// No media lies on the main timeline's tracks: no media of a file, no callout and no caption
        /// media (which stays on its track when its captions are all deleted, and still lasts).
        /// </summary>
        public bool IsTimelineEmpty() => !MediaBin.MediaTracks.Values.Any(Mixer.TracksOf(MainMixerId).Contains);

        /// <summary>
        /// The engine's own fonts: the stand-in renders no text and lists none, so the editor lists the installed fonts.
        /// </summary>
        public List<string> GetUnmanagedFontFamilies() => new List<string>();

        /// <summary>
        /// The graphics devices the renderer could use, best first: the stand-in renders on none.
        /// </summary>
        public List<string> GetGPUNamesSortedByScore() => new List<string>();

        /// <summary>
        /// The canvas's editing mode (crop, pan, corner pinning) as the editor last set it; nothing is drawn.
        /// </summary>
        public CanvasEditingMode CanvasMode { get; private set; }

        public void SetCanvasMode(CanvasEditingMode mode) => CanvasMode = mode;

        public InteropDependencies.Analytics.IAnalyticsGate GetAnalyticsGate() => AnalyticsGate;

        public bool IsAnalyticsAllowed() => DeploymentSwitchGate.IsAnalyticsAllowed();

        /// <summary>
        /// Whether mobile sharing is allowed, as the editor last set it; the stand-in runs no sharing
        /// server, so sharing is never enabled and the server has no status.
        /// </summary>
        public bool MobileSharingAllowed { get; private set; }

        public void ToggleAllowMobileSharing(bool allow) => MobileSharingAllowed = allow;

        public bool GetMobileSharingIsAllowed() => MobileSharingAllowed;

        public bool GetMobileSharingIsEnabled() => false;

        public string GetMobileSharingServerStatus() => string.Empty;

        /// <summary>
        /// A project opened as a template stays based on it, as the stand-in saves no project under a name of its own.
        /// </summary>
        public bool IsEditingProjectBasedOnTemplate() => CurrentIsTemplate;

        public InteropDependencies.Render.WPFRenderingState WPFRenderingState { get; private set; }

        public void SetWPFRenderingState(InteropDependencies.Render.WPFRenderingState wpfRenderingState) => WPFRenderingState = wpfRenderingState;

        /// <summary>
        /// Whether the editor last told the player to play; the stand-in renders and plays nothing.
        /// </summary>
        public bool Playing { get; private set; }

        public bool CanPlayPause() => true;

        public bool IsPlaying() => Playing;

        public void Play() => Playing = true;

        public void PlayIndefinitely() => Playing = true;

        public void PlayFromPreviousStartTime() => Playing = true;

        public void PlaySelection(long startTime, long endTime, bool restorePlayhead) => Playing = true;

        public void LoopSelection(long startTime, long endTime) => Playing = true;

        public void Pause() => Playing = false;

        public void StopPlayer() => Playing = false;

        /// <summary>
        /// The engine previews a quiz in the rendered player; the stand-in renders nothing, so no
        /// preview is shown.
        /// </summary>
        public void PreviewQuiz()
        {
        }

        /// <summary>
        /// The engine tells a template from a project by its extension.
        /// </summary>
        public bool OpenProject(string filePath) => OpenProject(filePath, Path.GetExtension(filePath) == ".tsctemplate");

        public Mixer Mixer { get; } = new Mixer();

        public TrackGate TrackGate { get; }

        public TimelineGate TimelineGate { get; }

        private ITrack _track;
        private ITimeline _timeline;
        private bool _mainMixerReported;

        /// <summary>
        /// The main timeline's mixer, made when the first project opens.
        /// </summary>
        public ObjectId MainMixerId { get; private set; }

        /// <summary>
        /// The track and timeline gates carry WPF types, so they too are made on first use.
        /// </summary>
        public ITrack GetTrackGate() => _track ??= GateProxy.Create<ITrack>(TrackGate);

        public ITimeline GetTimelineGate() => _timeline ??= GateProxy.Create<ITimeline>(TimelineGate);

        public IMixer GetMixerGate() => Mixer;

        /// <summary>
        /// The first project opened in the engine makes the main timeline's mixer, reported with its first
        /// track; later projects load into the same mixer.
        /// </summary>
        private void ReportMainMixer()
        {
            if (_timeline == null || _mainMixerReported)
                return;
            _mainMixerReported = true;
            MainMixerId = Mixer.NextId();
            GateProxy.Raise(_timeline, nameof(ITimeline.MixerAdded), new WPFCommonFiles.MixerEventArgs { MixerId = MainMixerId });
            GateProxy.Raise(_timeline, nameof(ITimeline.OpenTabForMixer), new InteropDependencies.Timeline.OpenTabForMixerEventArgs(MainMixerId));
            Mixer.AddTrack(MainMixerId, 0);
        }

        public IMediaBinGate GetMediaBinGate() => MediaBinGate;

        public WPFCommonFiles.Canvas.ICanvasGate GetCanvasGate() => CanvasGate;

        public InteropDependencies.Project.IControlCommandCombiner GetControlCommandCombiner() => ControlCommandCombiner;

        private readonly CaptionsEngine _captionsEngine;
        private ICaptionsGate _captions;
        private ISpeechToTextGate _speechToText;

        /// <summary>
        /// The captions gate carries WPF types, so it is made on first use.
        /// </summary>
        public ICaptionsGate GetCaptionsGate() => _captions ??= GateProxy.Create<ICaptionsGate>(_captionsEngine);

        public ISpeechToTextGate GetSpeechToTextGate() => _speechToText ??= GateProxy.Create<ISpeechToTextGate>(_captionsEngine);

        public VoiceNarrationGate VoiceNarrationGate { get; } = new VoiceNarrationGate();

        public InteropDependencies.VoiceNarration.IVoiceNarrationGate GetNarrationGate() => VoiceNarrationGate;

        private WPFCommonFiles.Interfaces.IQuickProperties _quickProperties;

        /// <summary>
        /// The quick properties gate: the engine's side of the quick properties panel; it keeps event
        /// subscriptions and refuses edits, as the stand-in holds no media properties.
        /// </summary>
        public WPFCommonFiles.Interfaces.IQuickProperties GetQuickPropertiesGate() => _quickProperties ??= GateProxy.Create<WPFCommonFiles.Interfaces.IQuickProperties>(new object());

        public CommandHistory CommandHistory { get; } = new CommandHistory();

        public WPFCommonFiles.Interfaces.ICommandHistoryGate GetCommandHistoryGate() => CommandHistory;

        public WPFCommonFiles.Interfaces.IHistoryFreezer GetHistoryFreezer() => CommandHistory;

        public ProjectRatesGate ProjectRatesGate { get; } = new ProjectRatesGate();

        public InteropDependencies.Project.IProjectRatesGate GetProjectRatesGate() => ProjectRatesGate;

        public DeploymentSwitchGate DeploymentSwitchGate { get; } = new DeploymentSwitchGate();

        public InteropDependencies.DeploymentTool.IDeploymentSwitchGate GetDeploymentSwitchGate() => DeploymentSwitchGate;

        private EditingDimensionsGate _editingDimensions;
        private ThemeGate _theme;

        /// <summary>
        /// The editing dimensions and theme gates carry WPF types, so they are made on first use.
        /// </summary>
        public IEditingDimensionsDlg EditingDimensionsDlgGate => _editingDimensions ??= new EditingDimensionsGate();

        public IEditingDimensionsDlg GetEditingDimensionsDlgGate() => EditingDimensionsDlgGate;

        public IThemeGate GetThemeGate() => _theme ??= new ThemeGate();

        private IPropertiesPanel _properties;
        private InteropDependencies.AssetLibrary.IAssetLibraryGate _assetLibrary;
        private InteropDependencies.CursorImage.ICursorImageGate _cursorImage;
        private IDynamicCaptionGate _dynamicCaption;
        private IProjectCompatibilityGate _projectCompatibility;
        private IProjectGate _project;
        private InteropDependencies.AudiateIntegration.IAudiateIntegrationGate _audiateIntegration;
        private InteropDependencies.Proxy.IProxySourceGate _proxySource;
        private InteropDependencies.PathEdit.IPathEditGate _pathEdit;

        // The gates below answer through GateProxy, made on first use: they keep event subscriptions
        // and refuse the rest, as the stand-in holds no cursor images, dynamic captions or paths (no dynamic
        // caption is selected, CaptionsGates.cs; no proxy file is made, SmallGates.cs; the path edit
        // gate answers that no path is edited and the cursor image gate that no image replaces the
        // recorded cursor, PathEdit and CursorImages below); the properties
        // gate answers from PropertiesPanel.cs, the asset library gate from
        // AssetLibrary.cs, the audio editor's gate answers what its panel asks when made, and the
        // project and compatibility gates answer from ProjectGates.cs.
        public IPropertiesPanel GetPropertiesGate() => _properties ??= GateProxy.Create<IPropertiesPanel>(PropertiesPanel);

        /// <summary>
        /// The property values kept per media (PropertiesPanel.cs), which the properties gate answers from.
        /// </summary>
        public PropertiesPanel PropertiesPanel { get; }

        public InteropDependencies.AssetLibrary.IAssetLibraryGate GetAssetLibraryGate()
        {
            if (_assetLibrary == null)
            {
                _assetLibrary = GateProxy.Create<InteropDependencies.AssetLibrary.IAssetLibraryGate>(AssetLibrary);
                AssetLibrary.Reported = (eventName, e) => GateProxy.Raise(_assetLibrary, eventName, e);
            }
            return _assetLibrary;
        }

        /// <summary>
        /// The library assets made from files (AssetLibrary.cs), which the asset library gate answers from.
        /// </summary>
        public AssetLibrary AssetLibrary { get; } = new AssetLibrary();

        public InteropDependencies.CursorImage.ICursorImageGate GetCursorImageGate() => _cursorImage ??= GateProxy.Create<InteropDependencies.CursorImage.ICursorImageGate>(new CursorImages());

        public IDynamicCaptionGate GetDynamicCaptionGate() => _dynamicCaption ??= GateProxy.Create<IDynamicCaptionGate>(_captionsEngine);

        public IProjectCompatibilityGate GetProjectCompatibilityGate() => _projectCompatibility ??= GateProxy.Create<IProjectCompatibilityGate>(new ProjectCompatibility());

        public IProjectGate GetProjectGate() => _project ??= GateProxy.Create<IProjectGate>(new ProjectGate(EditingDimensionsDlgGate));

        public InteropDependencies.AudiateIntegration.IAudiateIntegrationGate GetAudiateIntegrationGate() => _audiateIntegration ??= GateProxy.Create<InteropDependencies.AudiateIntegration.IAudiateIntegrationGate>(new AudiateIntegration());

        public InteropDependencies.Proxy.IProxySourceGate GetProxySourceGate() => _proxySource ??= new ProxySources();

        public InteropDependencies.PathEdit.IPathEditGate GetPathEditGate() => _pathEdit ??= GateProxy.Create<InteropDependencies.PathEdit.IPathEditGate>(new PathEdit());

        public LicenseState LicenseState { get; } = new LicenseState();

        public TrialWatermarkGate TrialWatermarkGate { get; } = new TrialWatermarkGate();

        private InteropDependencies.Registration.ITrialWatermarkGate _watermark;

        /// <summary>
        /// The engine's watermark gate carries WPF types, so it is made on first use; it answers the
        /// trial path from <see cref="TrialWatermarkGate"/> and refuses the watermark's image and size.
        /// </summary>
        public InteropDependencies.Registration.ITrialWatermarkGate WatermarkGate => _watermark ??= GateProxy.Create<InteropDependencies.Registration.ITrialWatermarkGate>(TrialWatermarkGate);

        public InteropDependencies.Registration.ITrialWatermarkGate GetTrialWatermarkGate() => WatermarkGate;

        public PlaceholderMediaGate PlaceholderMediaGate { get; } = new PlaceholderMediaGate();

        public WPFCommonFiles.PlaceholderMedia.IPlaceholderMedia GetPlaceholderMediaGate() => PlaceholderMediaGate;

        public AddOnsLibraryGate AddOnsLibraryGate { get; } = new AddOnsLibraryGate();

        public ProjectEditRateGate ProjectEditRateGate { get; } = new ProjectEditRateGate();

        public WPFCommonFiles.ProjectEditRate.IProjectEditRateGate GetProjectEditRateGate() => ProjectEditRateGate;

        public LoudnessNormalizationGate LoudnessNormalizationGate { get; } = new LoudnessNormalizationGate();

        public WPFCommonFiles.LoudnessNormalization.ILoudnessNormalizationGate GetLoudnessNormalizationGate() => LoudnessNormalizationGate;

        public AudioAnalyzerGate AudioAnalyzerGate { get; } = new AudioAnalyzerGate();

        public IAudioAnalyzerGate GetAudioAnalyzerGate() => AudioAnalyzerGate;

        // The gates below answer through GateProxy: they keep event subscriptions and refuse the rest,
        // as the stand-in holds no resource strings, cursor clicks, thumbnails or debug dialogs (the
        // callout thumbnails asked for are kept, see ToolPanelGates.cs).
        public OnboardingGate OnboardingGate { get; } = new OnboardingGate();

        public InteropDependencies.Resources.IResourcesGate ResourcesGate { get; } = GateProxy.Create<InteropDependencies.Resources.IResourcesGate>(new object());

        public InteropDependencies.CursorClick.ICursorClickGate CursorClickGate { get; } = GateProxy.Create<InteropDependencies.CursorClick.ICursorClickGate>(new object());

        private IThumbnailLoaderGate _thumbnailLoader;
        private INativeErrorMessageDisplayerManaged _debugDialogProvider;

        public IThumbnailLoaderGate GetThumbnailLoaderGate() => _thumbnailLoader ??= GateProxy.Create<IThumbnailLoaderGate>(new ThumbnailLoader());

        public InProductMessageProviderGate InProductMessages { get; } = new InProductMessageProviderGate();

        public WPFCommonFiles.Notifications.IInProductMessageProviderGate GetInProductMessageProviderGate() => InProductMessages;

        public INativeErrorMessageDisplayerManaged GetDebugDialogProviderGate() => _debugDialogProvider ??= GateProxy.Create<INativeErrorMessageDisplayerManaged>(new object());

        public IFileInfoProviderGate GetFileInfoProviderGate() => FileInfoProviderGate;

        public IZipFileInspector GetZipFileInspector() => ZipFileInspector;

        public InteropDependencies.ApplicationInfo.IProgramInfoGate GetProgramInfoGate() => ProgramInfoGate;

        public InteropDependencies.ExternalWebAccess.IUrlLauncherGate GetUrlLauncherGate() => UrlLauncherGate;

        public InteropDependencies.Registration.IRegistrationGate GetRegistrationGate() => RegistrationGate;
    }

    /// <summary>
    /// What the path edit gate (through <see cref="GateProxy"/>) answers: the stand-in holds no media
    /// or cursor paths, so no selected media has a path to edit, none is being edited or simplified,
    /// and stopping an edit has nothing to stop.
    /// </summary>
    public class PathEdit
    {
        public void StopEditingCursorPath()
        {
        }

        public void StopEditingMediaPath()
        {
        }

        public int GetNumberOfSelectedCursorPathEditableMedia() => 0;

        public int GetNumberOfSelectedMediaPathEditableMedia() => 0;

        public bool IsCursorPathEffectSelected() => false;

        public bool IsMediaPathEffectSelected() => false;

        public bool IsAnySelectedMediaInCursorPathEditingMode() => false;

        public bool IsAnySelectedMediaInMediaPathEditingMode() => false;

        public bool DoAnySelectedMediaHaveSimplifiedCursorPath() => false;
    }

    /// <summary>
    /// What the cursor image gate (through <see cref="GateProxy"/>) answers: the recorded cursor is
    /// shown, as no image replaces it, whether or not the panel's cursor tab shows.
    /// </summary>
    public class CursorImages
    {
        public void SetCursorTabShowing(bool isShowing)
        {
        }

        public InteropDependencies.CursorImage.CursorImageReplacementType GetCursorImageReplacementType() => InteropDependencies.CursorImage.CursorImageReplacementType.CursorImageReplaceAssociated;

        /// <summary>
        /// No image chosen: no pack, no cursor.
        /// </summary>
        public (string fileName, string displayName) GetCursorImageId() => (null, null);
    }
}
