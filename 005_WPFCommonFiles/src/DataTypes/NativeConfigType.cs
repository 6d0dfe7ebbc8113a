/*
 * Names native configuration settings such as snapping, GPU use, autosave, project dimensions,
 * default durations, update checks, sharing folders, recent-project lists, loudness and editing
 * rate. No member has an explicit value, so each takes its position from zero. Inserting or
 * reordering members changes the number of every later member for any code that stores or passes
 * them as integers.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.DataTypes
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum NativeConfigType
    {
        /// <summary>
        /// SnapToMediaEdge is 0, and the list ends with Interpolator at 47.
        /// </summary>
        SnapToMediaEdge,
        SnapToPlayhead,
        SnapToAnimationEdge,
        SnapToMarkers,
        SnapToQuizzes,
        CanvasSnapping,
        PlayheadSnapping,
        ApplyGPUScalingEffect,
        UseGPUDecoding,
        GPUName,
        CSRenderLibRenderer,
        UseGPUForWPF,
        UseMFEncoding,
        AutoSaveEnabled,
        AutoSaveDuration,
        ProjectDimensionType,
        ProjectDimensionWidth,
        ProjectDimensionHeight,
        AutoApplySmartFocus,
        ShowWelcomeWindowOnLaunch,
        LockSmartFocusToMaxScale,
        EnableAutoStitch,
        SendUsageData,
        TransitionFullOverlap,
        TempDataStoreDirectory,
        TransitionDuration,
        ImageDuration,
        CalloutDuration,
        AnimationDuration,
        ProductionPreviewDuration,
        CaptionsDuration,
        PlaceholderDuration,
        ShowAllTips,
        PowerPointPromptAfterRecording,
        PowerPointSlideNotesImportChoice,
        MobileSharingConnectionName,
        MobileSharingTempDirectory,
        GoogleDriveTempDirectory,
        AllowUpgradeCheck,
        DaysBetweenCheck,
        PromptToCheck,
        ProjectEditRate,
        MRUProjectsList,
        EditingRatePreference,
        TargetLoudnessPreference,
        ApplyNormalizationPreference,
        ZipProjectMRUlist,
        Interpolator
    }
}
