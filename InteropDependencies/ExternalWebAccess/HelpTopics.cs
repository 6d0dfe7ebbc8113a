/*
 * Names the help pages the engine can request; the enum only labels topics and holds no addresses.
 */
namespace InteropDependencies.ExternalWebAccess
{
    /// <summary>
    /// The online help pages the engine can open.
    /// </summary>
    public enum HelpTopics
    {
        /// <summary>
        /// Default is 0, so an unset HelpTopics field means Default rather than Unknown (1). The
        /// rest take implicit values in declaration order, so adding a member anywhere but the end
        /// renumbers those after it.
        /// </summary>
        Default,
        Unknown,
        Homepage,
        HELP_INDEX,
        HELP_WIN_SUPPORTED_FORMATS,
        TROUBLESHOOTING_ACTION_UNSUPPORTED,
        AiGenerateAudioFromScript,
        AiGenerateScript,
        Animations,
        Annotations,
        AssetLibrary,
        AudioEffects,
        AudioTasksAllEditText,
        Behaviors,
        CamtasiaAnimations,
        CamtasiaProducingAndSharing,
        CamtasiaRecordingProperties,
        CamtasiaSecondaryCanvasControls,
        CamtasiaStudioProperties,
        CamtasiaZoomNPan,
        Captions,
        CreatingThemedProductions,
        CursorEffects,
        DynamicCaptions,
        IrisAssets,
        Library,
        Media,
        MediaBin,
        OpeningOrExportingCollaborationProject,
        ProjectDimensions,
        PropertiesPanelHelpPage,
        RecommendedDateFormatSetting,
        Template,
        Themes,
        Theming,
        TimelineThemes,
        Transitions,
        VisualEffects,
        WindowsPackageExport,
        WorkingWithAudiate
    }
}
