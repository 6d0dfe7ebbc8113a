/*
 * Defines the facade the WPF layer uses to drive the native editor. It inherits playback,
 * rendering-state, app-context, Lua-script and native-config members, and hands out one gate
 * interface per subsystem through its Get...Gate methods. It also declares direct commands for
 * startup, canvas hosting, project files, playhead navigation, production, drag-and-drop and
 * diagnostics. Calls go from the UI into the implementation, while the events carry traffic the
 * other way, from the implementation to its subscribers. Raw window handles cross the boundary as
 * IntPtr values, and many actions have a Can... or Is... partner that takes the same arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Analytics;
using InteropDependencies.Annotations;
using InteropDependencies.Effects;
using InteropDependencies.QuickProperties;
using InteropDependencies.AssetLibrary;
using InteropDependencies.Captions;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Thumbnail;
using WPFCommonFiles;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.Effects;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.ProjectEditRate;
using InteropDependencies.Registration;

using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Notifications;
using WPFCommonFiles.ProxySource;
using InteropDependencies.AudioAnalyzer;
using WPFCommonFiles.PlaceholderMedia;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.VoiceNarration;
using InteropDependencies;
using WPFCommonFiles.Identity;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using INativeConfigGate = InteropDependencies.Registry.INativeConfigGate;
using IDeploymentSwitchGate = InteropDependencies.DeploymentTool.IDeploymentSwitchGate;
using IProxySourceGate = InteropDependencies.Proxy.IProxySourceGate;
using NativeErrorEventArgs = InteropDependencies.ErrorHandling.NativeErrorEventArgs;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// An implementing object must also implement all five base interfaces, so members such as
    /// Play, ExecuteLuaScript or the native config getters are reachable from any IEditorInterop
    /// reference without a separate lookup.
    /// </summary>
    public interface IEditorInterop : IPlayerProvider, IWPFRenderingStateProvider, IAppContext, ILuaScriptExecutor, INativeConfigGate
    {
        /// <summary>
        /// Each gate getter returns the interface for one subsystem; nothing in the signatures says
        /// whether repeated calls give back the same object, so a caller that keeps a reference
        /// depends on the implementation's behavior.
        /// </summary>
        IPropertiesPanel GetPropertiesGate();
        InteropDependencies.Project.IProjectRatesGate GetProjectRatesGate();
        TimeSpan GetDurationForProject(string projectFile);
        string GetThumbnail_base64encodedPNGForProject(string projectFile);
        InteropDependencies.CursorImage.ICursorImageGate GetCursorImageGate();
        IQuickProperties GetQuickPropertiesGate();
        IPlaceholderMedia GetPlaceholderMediaGate();
        IMediaBinGate GetMediaBinGate();
        IDynamicCaptionGate GetDynamicCaptionGate();
        IAssetLibraryGate GetAssetLibraryGate();
        IProgramInfoGate GetProgramInfoGate();
        IUrlLauncherGate GetUrlLauncherGate();
        IVoiceNarrationGate GetNarrationGate();
        ITrialWatermarkGate GetTrialWatermarkGate();
        IProjectCompatibilityGate GetProjectCompatibilityGate();
        ITimeline GetTimelineGate();
        IMixer GetMixerGate();
        ITrack GetTrackGate();
        ICaptionsGate GetCaptionsGate();
        WPFCommonFiles.Canvas.ICanvasGate GetCanvasGate();
        InteropDependencies.Project.IControlCommandCombiner GetControlCommandCombiner();
        ISpeechToTextGate GetSpeechToTextGate();
        IProjectGate GetProjectGate();
        IAnalyticsGate GetAnalyticsGate();
        /// <summary>
        /// Both this method and the property below expose an IEditingDimensionsDlg, so an
        /// implementation has to supply it through each and callers may use either.
        /// </summary>
        IEditingDimensionsDlg GetEditingDimensionsDlgGate();
        IEditingDimensionsDlg EditingDimensionsDlgGate { get; }
        IInProductMessageProviderGate GetInProductMessageProviderGate();
        INativeErrorMessageDisplayerManaged GetDebugDialogProviderGate();
        ICommandHistoryGate GetCommandHistoryGate();
        IHistoryFreezer GetHistoryFreezer();
        IProjectEditRateGate GetProjectEditRateGate();
        IThemeGate GetThemeGate();
        ILoudnessNormalizationGate GetLoudnessNormalizationGate();
        IAudioAnalyzerGate GetAudioAnalyzerGate();
        IAudiateIntegrationGate GetAudiateIntegrationGate();
        ICloudIdentifiersGate GetCloudIdentifiersGate();
        IKillDateGate GetKillDateGate();
        IRegistrationGate GetRegistrationGate();
        IZipFileInspector GetZipFileInspector();
        IFileInfoProviderGate GetFileInfoProviderGate();
        IDeploymentSwitchGate GetDeploymentSwitchGate();
        IIdentityGate GetIdentityGate();
        IProxySourceGate GetProxySourceGate();
        ITransitionGate GetTransitionGate();
        IThumbnailLoaderGate GetThumbnailLoaderGate();
        InteropDependencies.PathEdit.IPathEditGate GetPathEditGate();

        /// <summary>
        /// Returns whether start-up initialization succeeded as a bool, unlike DoStartupTasks,
        /// which returns nothing.
        /// </summary>
        bool Initialize();
        void LaunchGenuineObsaDexSoftwareIfNeeded();
        void OpenManifestTestDlg();
        /// <summary>
        /// alwaysShow is chosen per call; IsCheckForUpdatesEnabled is the separate query for
        /// whether update checks are on at all.
        /// </summary>
        void CheckForUpdates(bool alwaysShow);
        bool IsCheckForUpdatesEnabled();
        bool IsAnalyticsAllowed();
        string GetLicenseInfoString();

        //events
        event EventHandler<EventArgs> OpenProperties;
        /// <summary>
        /// Handlers receive typed args; OpenProperties, ZoomToFit, PopupClose and
        /// BringWindowToFront carry plain EventArgs, so they only signal that something happened.
        /// </summary>
        event EventHandler<ZoomTabUpdateEventArgs> UpdateZoomTab;
        event EventHandler<PresetUpdateEventArgs> ProductionPresetUpdated;
        event EventHandler<EventArgs> ZoomToFit;
        event EventHandler<EventArgs> PopupClose;
        event EventHandler<InteropDependencies.Dialog.DialogEventArgs> ShowDialog;
        event EventHandler<ForceLostFocusEventArgs> ForceLostFocus;
        event EventHandler<ProgressUpdateEventArgs> NoiseRemovalProgressUpdate;
        event EventHandler<InteropDependencies.PathEdit.PathEditingModeChangedEventArgs> MediaPathEditingModeChanged;
        event EventHandler<InteropDependencies.PathEdit.PathEditingModeChangedEventArgs> CursorPathEditingModeChanged;
        event EventHandler<DropFromTeamAssetEventArgs> DropFromTeamAsset;
        //Opening/recovering previously unsaved projects
        bool HasRecoveredAutoSavedProject();
        /// <summary>
        /// With HasRecoveredAutoSavedProject and ClearUnsavedProjectAutoSave this forms a check,
        /// fetch and discard set for an auto-saved project, with the path returned as a string.
        /// </summary>
        string RecoverUnsavedProjectPathFromAutoSave();
        void ClearUnsavedProjectAutoSave();

        /// <summary>
        /// Sets a recovering flag from an explicit bool; this interface has no matching getter, so
        /// the caller has to pass false itself when recovery ends.
        /// </summary>
        void SetIsProjectRecovering(bool isRecovering);

        event EventHandler<EventArgs> BringWindowToFront;

        void DoStartupTasks();

        // Getting Started
        bool HasGettingStartedProjectPlayed();
        void PlayGettingStartedProject();
        bool IsGettingStartedProjectLoaded();
        void UpdateProjectFileToBeStandalone(string filePath);

        // First Run After Install
        bool IsFirstRunAfterInstallOrUpgrade();
        /// <summary>
        /// Pairs with IsFirstRunAfterInstallOrUpgrade; it takes no argument, so the caller cannot
        /// choose the new status.
        /// </summary>
        void ChangeFirstRunStatus();

        // Canvas
        void SetEditorWnd(IntPtr mainWindowHandle);
        void WindowDeactivated();
        /// <summary>
        /// The item the user picked from the canvas' context menu, or the replace option from the
        /// menu shown on dropping onto the canvas.
        /// </summary>
        void PreviewContextMenuItemSelected(PreviewContextMenuItemID item);
        void PreviewReplaceOptionSelected(PreviewReplaceOption option);
        /// <summary>
        /// The canvas is hosted under hwndHost, with a width and height given as ints;
        /// GetCanvasObject returns its handle and ResizeCanvasObject takes the new size. The
        /// zoom-pan preview window below follows the same create, get and resize pattern.
        /// </summary>
        void CreateCanvasObject(IntPtr hwndHost, int width, int height);
        IntPtr GetCanvasObject();
        void ResizeCanvasObject(int newWidth, int newHeight);
        void CanvasZoomIn();
        void CanvasZoomOut();
        void CanvasZoomToFit();
        /// <summary>
        /// Sets fit on or off from a bool, whereas CanvasZoomToFit above is a parameterless single
        /// call.
        /// </summary>
        void ToggleCanvasFit(bool shouldCanvasZoomToFit);
        /// <summary>
        /// Zoom level is a double here, while SetZoomScaleValue below takes an int scale plus a
        /// flag for whether the slider is still being dragged.
        /// </summary>
        void CanvasSetZoomLevel(double zoomLevel);
        bool CanZoomCanvas();
        void SetCanvasMode(CanvasEditingMode mode);
        void CreateZoomPanPreviewWndObject(System.IntPtr hwndHost, int width, int height);
        IntPtr GetZoomPanPreviewWndObject();
        void ResizeZoomPanPreviewWndObject(int newWidth, int newHeight);
        void ToggleMaintainAspectRatio(bool isChecked);
        void ShowZoomWnd();
        void HideZoomWnd();
        void SetZoomScaleValue(int nScale, bool draggingSlider);

        // Project Open/New/Save/SaveAs
        bool PrepareForProjectLoad(string filePath);
        bool IsSavedProject();
        bool NewProject();
        /// <summary>
        /// Two OpenProject overloads exist, and the one-argument form leaves out isTemplate, so an
        /// implementation serves both paths.
        /// </summary>
        bool OpenProject(string filePath, bool isTemplate);
        bool OpenProject(string filePath);
        /// <summary>
        /// Save methods return SaveProjectStatus, while NewProject and OpenProject return bool.
        /// </summary>
        SaveProjectStatus SaveProject();
        SaveProjectStatus SaveProjectAs();
        /// <summary>
        /// shouldIncludeAllMedia is the same flag GetProjectSourceFiles takes;
        /// fileToModifiedFileNames is a caller-supplied dictionary mapping one file-name string to
        /// another.
        /// </summary>
        SaveProjectStatus SaveProjectForZipping(string projectFilePath, bool shouldIncludeAllMedia, Dictionary<string, string> fileToModifiedFileNames);
        bool VerifyOpeningNewProject();
        List<string> GetProjectSourceFiles(bool shouldIncludeAllMedia);
        List<string> GetRecentProjects();
        List<string> GetRecentRecordings();
        /// <summary>
        /// Returns a bool, unlike the recent-list getters above, which return lists of strings.
        /// </summary>
        bool UpdateRecentRecording(string strPath);

        //Open browse dialog to select folder.
        string OpenBrowseForFolder(IntPtr handle, string browseFolder);

        /// <summary>
        /// Reads the settings that SaveConfig writes back.
        /// </summary>
        void LoadConfig();
        /// <summary>
        /// Writes the settings back when the main window closes.
        /// </summary>
        void SaveConfig();
        /// <summary>
        /// Keeps the signed-in user's profile for the next start; called when the main window closes.
        /// </summary>
        void CacheUserProfile();
        /// <summary>
        /// Project metadata is a string value stored under a string id; ReadProjectMetaData looks
        /// the value up again by that id.
        /// </summary>
        void AddProjectMetaData(string id, string value);
        string ReadProjectMetaData(string id);
        void EditingDimensions();
        void ShowMobileConnectDialog();
        void ShowGoogleDriveImportDialog();

        /// <summary>
        /// Media start times are long, the same type PlaySelection and LoopSelection take, so these
        /// results can be passed straight into those calls.
        /// </summary>
        long GetPreviousMediaStartTime();
        long GetNextMediaStartTime();
        void StepForward();
        void StepBack();
        /// <summary>
        /// selectRange appears on each navigation command and on its Can... partner; pass the same
        /// value to both so the check matches the action.
        /// </summary>
        void NextMedia(bool selectRange);
        void PreviousMedia(bool selectRange);
        void SeekToEnd(bool selectRange);
        bool CanSeekToEnd();
        void SeekToBeginning(bool selectRange);
        bool CanSeekToBeginning();
        void MoveToMarker(bool forward, bool selectRange);
        bool CanMoveToMarker(bool forward, bool selectRange);
        void MoveToQuiz(bool forward, bool selectRange);
        bool CanMoveToQuiz(bool forward, bool selectRange);
        /// <summary>
        /// Animation navigation has no selectRange flag, unlike the marker and quiz moves.
        /// </summary>
        void MoveToAnimation(bool forward);
        bool CanMoveToAnimation(bool forward);
        void SetCropEnabled(bool enable);
        void SetPanEnabled(bool enable);
        void EnablePlayerView(bool enable);
        void FocusPlayerView();
        // Events
        event EventHandler<ShowMessageBoxEventArgs> ShowMessageBox;
        event EventHandler<ShowContextMenuEventArgs> ShowContextMenu;
        event EventHandler<CanvasZoomEventArgs> CanvasZoomUpdated;
        event EventHandler<ShowQuizPreviewWndEventArgs> ShowQuizPreviewWnd;
        event EventHandler<NativeErrorEventArgs> NativeError;
        event EventHandler<FindMissingFileEventArgs> FindMissingFile;
        event EventHandler<ValidateEmailEventArgs> ValidateEmail;
        event EventHandler<GetSerializedThemeEventArgs> GetSerializedTheme;

        // Determine if project has unsaved changes
        bool CanClose();

        // C++ or Properties dlg cleanup
        void CleanUp();

        #region Production methods
        /// <summary>
        /// Production starts from the whole timeline, a named file, the current selection or a
        /// batch; only the selection form has a guard here, and CanProduceTimeline is declared
        /// further down.
        /// </summary>
        void ProduceTimelineVideo();
        void ProduceFile(string fileName);
        void ProduceSelection();
        void ProduceBatch();
        bool CanProduceSelection();
        void ExportAudio();
        void ExportFrame();
        bool TimelineHasAudio();
        bool TimelineHasVisualMediaUnderPlayhead();
        /// <summary>
        /// IsTimelineEmpty and ShowMessageCannotProduceEmptyTimeline are separate calls, so a
        /// caller that finds an empty timeline shows the message itself.
        /// </summary>
        bool IsTimelineEmpty();
        void ShowMessageCannotProduceEmptyTimeline();

        void ShareToGoogleDrive();
        void ShareToScreenCast();
        void ShareToVimeo();
        void ShareToYouTube();
        void ShareToCustom();
        /// <summary>
        /// Takes the preset's name as a string, while every other share target has its own
        /// parameterless method.
        /// </summary>
        void ShareToUserPreset(string presetName);

        void AddEditProductionPreset();

        /// <summary>
        /// Vimeo is the only share target with an availability check.
        /// </summary>
        bool IsVimeoAvailable();

        /// <summary>
        /// outputDimensions is a System.Windows.Size, the same type that the Size parameter of
        /// InjectInteractivityFeaturesInMP4 resolves to through the System.Windows import.
        /// </summary>
        void TrackShareEventsForPlugin(string pluginName, System.Windows.Size outputDimensions);

        void InjectInteractivityFeaturesInMP4(string mp4FullPath,
                                              string projectName,
                                              string projectFullPath,
                                              Size outputDimensions);
        #endregion

        #region drag'N'drop

        bool IsEditingText();
        void StopTextEditing();
        /// <summary>
        /// Each drag kind has a Started and a Finished call; the Finished forms take whether the
        /// item was dropped and, for media and assets, whether it replaced existing media.
        /// </summary>
        void MediaDragStarted();
        void MediaDragFinished(bool dropped, bool isReplacingMedia);
        void AssetDragStarted();
        void AssetDragFinished(bool dropped, bool isReplacingMedia);
        /// <summary>
        /// Effect drags have two overload pairs, one keyed by EffectType and one by model-name
        /// string; the Finished overload of the model-name pair takes the name again.
        /// </summary>
        void EffectDragStarted(EffectType effectType, string effectFilePath);
        void EffectDragFinished(bool dropped);
        void EffectDragStarted(string effectModelName, string effectFilePath);
        void EffectDragFinished(bool dropped, string effectModelName);
        void AnimationDragStarted();
        void AnimationDragFinished(bool dropped);
        /// <summary>
        /// Takes a list of file paths and the name of the library destination.
        /// </summary>
        void DropFromExplorerToLibrary(List<string> filePaths, string destinationName);

        event EventHandler<DropFilesFromExplorerEventArgs> DropFilesFromExplorer;

        event EventHandler<IsValidImportMediaEventArgs> IsValidImportMedia;

        #endregion

        #region KeyFrames

        event EventHandler<IsEditAllAnimationsEnabledEventArgs> IsEditAllAnimationsEnabled;

        #endregion

        #region General
        event EventHandler<ProjectFileNameChangedEventArgs> ProjectFileNameChanged;

        void GenerateKeystrokes();

        /// <summary>
        /// Playback speed steps; decrease steps the speed back down instead of up.
        /// </summary>
        void ModifyReversePlaybackSpeed(bool decrease);
        /// <summary>
        /// Each speed step has a Can... query with the same decrease flag, so it can be checked
        /// before the step is called.
        /// </summary>
        bool CanModifyReversePlaybackSpeed(bool decrease);
        void ModifyForwardPlaybackSpeed(bool decrease);
        bool CanModifyForwardPlaybackSpeed(bool decrease);
        void PausePlayback();

        void CancelNoiseProfileGeneration();

        /// <summary>
        /// Sets the allow state that GetMobileSharingIsAllowed reads; GetMobileSharingIsEnabled and
        /// the server status string are separate readings.
        /// </summary>
        void ToggleAllowMobileSharing(bool allow);
        bool GetMobileSharingIsAllowed();
        bool GetMobileSharingIsEnabled();
        string GetMobileSharingServerStatus();

        /// <summary>
        /// From here through ProductionSpeedTest, IsShowingFPSOverlay is the only member that
        /// returns a value, and it reads the state that ShowFPSOverlay sets.
        /// </summary>
        void OpenTechSupport();
        void GenGoldenFrame(string description);
        /// <summary>
        /// Variant of GenGoldenFrame that takes an interest type and a flag for using the project's
        /// dimensions in place of a description.
        /// </summary>
        void GenGoldenFrameWithInterestType(InteropDependencies.GFInterestType interestType, bool useProjectDimensions);
        void RunPerformanceTest();
        void TestUTF8();
        void ShowDrawSteps();
        void SwapRenderType();
        void ShowFPSOverlay(bool show);
        bool IsShowingFPSOverlay();
        void ProductionSpeedTest();

        string GetProjectFilePath();
        void OpenAutoSaveFolder();
        void PreviewQuiz();
        void BlockifyText();
        List<string> GetUnmanagedFontFamilies();

        List<string> GetGPUNamesSortedByScore();

        void ExtractToDirectory(string source, string destination);
        /// <summary>
        /// Path-based lookups: the annotation form returns a CalloutType, and the three EffectData
        /// forms differ by which kind of path they accept.
        /// </summary>
        CalloutType GetAnnotationTypeFromPath(string filePath);
        EffectData GetEffectDataFromFilePath(string path);
        EffectData GetEffectDataFromEffectFilePath(string effectFilePath);
        EffectData GetEffectDataFromDynamicCaptionFilePath(string dynamicCaptionFilePath);
        event EventHandler<InteropDependencies.Project.DropFromAssetServiceEventArgs> DropFromAssetService;
        string GetEffectDefinitionFromType(EffectType effectType);
        /// <summary>
        /// Overloaded by EffectType or by model name, matching the two EffectDragStarted overloads;
        /// filters and dynamic captions take only the model-name form.
        /// </summary>
        void MakeDefaultEffect(string filePath, EffectType effectType, string displayName);
        void MakeDefaultEffect(string filePath, string modelName, string displayName);
        void MakeDefaultFilter(string filePath, string modelName, string displayName);
        void MakeDefaultDynamicCaption(string filePath, string modelName, string displayName);
        void ChangeEffectDisplayName(string filePath, string displayName);
        void ChangeDynamicCaptionDisplayName(string filePath, string displayName);
        bool IsEditingProjectBasedOnTemplate();
        string GetProjectAsString();
        bool CanProduceTimeline();
        /// <summary>
        /// The uint message and optional uint wParam follow the parts of a window message; the
        /// one-argument overload leaves wParam out.
        /// </summary>
        void SendTextEditingCommandMsg(uint message);
        void SendTextEditingCommandMsg(uint message, uint wParam);
        /// <summary>
        /// The access token comes as a Func&lt;string&gt; rather than a string, so the
        /// implementation can call it for a token whenever it needs one instead of keeping a single
        /// fixed value.
        /// </summary>
        void SetAIContentLabelingSettings(ObsaDex.Luma.AIContentLabelingPolicy policy, string contentCredentialsServiceBaseUrl, Func<string> accessTokenProviderFunc);

        void CrashInNativeCode();
        void CrashInNativeThread();
        void CrashInInteropCode();

        void TogglePreviewGroupWithContext(bool previewWithContext);

        event EventHandler<ModifiedEventArgs> ModifiedProject;

        void AddExportedFrame();

        event EventHandler<AnnotationPresetCreatedEventArgs> AnnotationPresetCreated;
        event EventHandler<EffectPresetCreatedEventArgs> EffectPresetCreated;
        event EventHandler<FeatureEnabledEventArgs> FeatureEnabled;
        #endregion
    }
}
