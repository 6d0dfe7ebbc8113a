/*
 * Reports install, data and content locations as strings: media folders, the registry key base,
 * project and library roots, app-data and plugin paths, and default and user folders for callouts
 * and each effect kind. Presets come as a root path plus separate default and user folder names.
 */
namespace WPFCommonFiles.Interfaces
{
    using WPFCommonFiles.DataTypes;

    public interface IProgramInfoGate
    {
        // paths
        string GetRecorderPath();
        string GetPowerPointPath();
        string GetMediaFolderForSoundFX();
        string GetMediaFolderForToolPreviews();
        string GetMediaFolderForImages();
        string GetMediaFolderForTheming();
        string GetMediaFolderForPresets();
        // registry keys
        string GetStudioBaseKey();
        string GetGettingStartedProjectPath();

        string GetProjectFolder();

        string GetLibraryRootFolder();
        string GetDeviceFrameFolder();
        /// <summary>
        /// The only member that takes an argument; the HoverPreviewSources value selects which
        /// location is returned.
        /// </summary>
        string GetSourceMediaLocation(HoverPreviewSources hoverPreviewSource);
        string GetDefaultImportStorageFolder();
        string GetCamtasiaLocalAppDataPath();
        string GetCamtasiaMajorProgramDataPath();
        string GetDownloadedDeviceFrameFolder();
        string GetFeatureSwitchAppName();
        string GetTSCOutputPrefsAppDataPath();
        string GetInstalledPluginsPath();
        string GetIdentityCachePath();

        /// <summary>
        /// Callouts have remix and non-remix media folders plus a default and a user folder.
        /// </summary>
        string GetMediaFolderForNonRemixCallouts();
        string GetMediaFolderForRemixCallouts();
        string GetFolderForDefaultCallouts();
        string GetFolderForUserCallouts();

        /// <summary>
        /// Effect folders come in default and user pairs for six kinds: visual, audio, cursor,
        /// left-click, right-click and behavior.
        /// </summary>
        string GetFolderForDefaultVisualEffects();
        string GetFolderForUserVisualEffects();
        string GetFolderForDefaultAudioEffects();
        string GetFolderForUserAudioEffects();
        string GetFolderForDefaultCursorEffects();
        string GetFolderForUserCursorEffects();
        string GetFolderForDefaultLeftClickCursorEffects();
        string GetFolderForUserLeftClickCursorEffects();
        string GetFolderForDefaultRightClickCursorEffects();
        string GetFolderForUserRightClickCursorEffects();
        string GetFolderForDefaultBehaviorEffects();
        string GetFolderForUserBehaviorEffects();

        string GetPresetsRootFolderPath();
        string GetPresetsDefaultsFolderName();
        string GetPresetsUserFolderName();
    }
}
