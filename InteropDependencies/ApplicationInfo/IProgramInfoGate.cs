/*
 * Contract through which the engine asks the host for locations on disk. Every member returns a
 * path string, and only GetSourceMediaLocation takes an argument, choosing a folder by
 * hover-preview source. Many getters come in pairs: a Default and a User folder for the same kind
 * of content, or a plain and a Downloaded folder for device frames and background-removal ONNX
 * models. Nothing in the contract creates folders or checks that they exist.
 */
using InteropDependencies.Render;

namespace InteropDependencies.ApplicationInfo
{
    /// <summary>
    /// Gate through which the engine reports where the program, its media and the user's data live.
    /// Every member returns a folder or file path, except the preset folder names, which are joined
    /// to <see cref="GetPresetsRootFolderPath"/>.
    /// </summary>
    public interface IProgramInfoGate
    {
        /// <summary>
        /// Each implementation must supply every member, so adding or removing one here breaks all
        /// implementers.
        /// </summary>
        string GetRecorderPath();

        string GetPowerPointPath();

        string GetProgramFilesPath();

        string GetProjectFolder();

        string GetCamtasiaDocumentsPath();

        string GetCamtasiaLocalAppDataPath();

        string GetCamtasiaStudioLocalAppDataPath();

        string GetObsaDexLocalAppDataLogsPath();

        string GetSelnozoLocalAppDataPath();

        string GetTSCOutputPrefsAppDataPath();

        string GetInstalledPluginsPath();

        string GetMigrationFolder();

        string GetProxyFolder();

        string GetLibraryRootFolder();

        string GetDefaultImportStorageFolder();

        string GetDeviceFrameFolder();

        /// <summary>
        /// The folder that holds the media of hover previews from the given source.
        /// </summary>
        string GetSourceMediaLocation(HoverPreviewSources hoverPreviewSource);

        string GetDownloadedDeviceFrameFolder();

        string GetCamtasiaMediaResourceFolder();

        string GetMediaFolderForImages();

        string GetMediaFolderForSoundFX();

        /// <summary>
        /// A separate member from GetPresetsRootFolderPath; the interface does not require the two
        /// to agree.
        /// </summary>
        string GetMediaFolderForPresets();

        string GetMediaFolderForCaptionsImages();

        string GetMediaFolderForCaptionsCommonImages();

        string GetMediaFolderForNonRemixCallouts();

        string GetMediaFolderForRemixCallouts();

        string GetFolderForDefaultCallouts();

        string GetFolderForUserCallouts();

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

        string GetFolderForDefaultDynamicCaptions();

        string GetFolderForUserDynamicCaptions();

        string GetPresetsRootFolderPath();

        /// <summary>
        /// Example: with root R and defaults name D, the defaults folder is R joined with D, such
        /// as through Path.Combine(R, D); the user folder name is joined the same way.
        /// </summary>
        string GetPresetsDefaultsFolderName();

        string GetPresetsUserFolderName();

        string GetCamtasiaAddOnLUTsFolder();

        string GetLUTsUserFolder();

        string GetCustomCursorPacksFolder();

        string GetCursorImagesFolder();

        string GetCursorSoundFxFolder();

        string GetKeystrokesInformationFolder();

        string GetKeystrokesCommonImagesFolder();

        string GetBridgeEffectThumbnailImagesFolder();

        string GetBackgroundRemovalOnnxModelFolder();

        string GetDownloadedBackgroundRemovalOnnxModelFolder();

        string GetVSTFolder();
    }
}
