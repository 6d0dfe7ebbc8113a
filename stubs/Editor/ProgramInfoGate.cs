// Stand-in for the native engine's program information gate: every folder lies under the data
// folder the start gives it, named for the member and made when first asked for, as the installed
// engine's are there (the two preset folder names are bare names; the default import storage folder ends
// with the separator, as the engine's does); the recorder is the program that
// the EDITOR_RECORDER_PATH variable names, else the built recorder beside the start (CamtasiaRecorder.exe).
// The callouts are the engine's art, which is not had: its two callout media folders hold a blank file for each
// callout the editor's annotation collections name (the remix shapes with text, arrows and lines and shapes in
// the remix folder, the others in the non-remix folder), made where missing when the folder is asked for; the
// media resource folder holds the Rev window's backgrounds folder, empty (the backgrounds are the engine's art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WPFCommonFiles.Annotations;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Render;

namespace Editor
{
    public class ProgramInfoGate : IProgramInfoGate
    {
        private readonly string _dataFolder;

        /// <summary>
        /// The environment variable naming the recorder program.
        /// </summary>
        public const string RecorderPathVariable = "EDITOR_RECORDER_PATH";

        public ProgramInfoGate(string dataFolder)
        {
            _dataFolder = dataFolder;
            RecorderPath = Environment.GetEnvironmentVariable(RecorderPathVariable) ?? Path.Combine(AppContext.BaseDirectory, "CamtasiaRecorder.exe");
        }

        public string RecorderPath { get; set; }

        private string Folder(string name) => Directory.CreateDirectory(Path.Combine(_dataFolder, name)).FullName;

        public string GetRecorderPath() => RecorderPath;

        public string GetSourceMediaLocation(HoverPreviewSources hoverPreviewSource) => Folder(hoverPreviewSource.ToString());

        public string GetPowerPointPath() => Folder("PowerPointPath");

        public string GetProgramFilesPath() => Folder("ProgramFilesPath");

        public string GetProjectFolder() => Folder("ProjectFolder");

        /// <summary>
        /// The folder the engine keeps its auto-saved projects in (the stand-in saves none).
        /// </summary>
        public string GetAutoSaveFolder() => Folder("AutoSaveFolder");

        public string GetCamtasiaDocumentsPath() => Folder("CamtasiaDocumentsPath");

        public string GetCamtasiaLocalAppDataPath() => Folder("CamtasiaLocalAppDataPath");

        public string GetCamtasiaStudioLocalAppDataPath() => Folder("CamtasiaStudioLocalAppDataPath");

        public string GetObsaDexLocalAppDataLogsPath() => Folder("ObsaDexLocalAppDataLogsPath");

        public string GetSelnozoLocalAppDataPath() => Folder("SelnozoLocalAppDataPath");

        public string GetTSCOutputPrefsAppDataPath() => Folder("TSCOutputPrefsAppDataPath");

        public string GetInstalledPluginsPath() => Folder("InstalledPluginsPath");

        public string GetMigrationFolder() => Folder("MigrationFolder");

        public string GetProxyFolder() => Folder("ProxyFolder");

        public string GetLibraryRootFolder() => Folder("LibraryRootFolder");

        public string GetDefaultImportStorageFolder() => Folder("DefaultImportStorageFolder") + Path.DirectorySeparatorChar;

        public string GetDeviceFrameFolder() => Folder("DeviceFrameFolder");

        public string GetDownloadedDeviceFrameFolder() => Folder("DownloadedDeviceFrameFolder");

        /// <summary>
        /// The media resources hold the Rev window's backgrounds folder, as the engine's do; the
        /// backgrounds are the engine's art, so it is empty.
        /// </summary>
        public string GetCamtasiaMediaResourceFolder() => Path.GetDirectoryName(Folder(Path.Combine("CamtasiaMediaResourceFolder", "backgrounds")));

        public string GetMediaFolderForImages() => Folder("MediaFolderForImages");

        public string GetMediaFolderForSoundFX() => Folder("MediaFolderForSoundFX");

        public string GetMediaFolderForPresets() => Folder("MediaFolderForPresets");

        public string GetMediaFolderForCaptionsImages() => Folder("MediaFolderForCaptionsImages");

        public string GetMediaFolderForCaptionsCommonImages() => Folder("MediaFolderForCaptionsCommonImages");

        public string GetMediaFolderForNonRemixCallouts() => Callouts(Folder("MediaFolderForNonRemixCallouts"),
            AnnotationCollections.SketchMotionCallouts.Concat(AnnotationCollections.BlurAndHighlightCallouts).Concat(AnnotationCollections.KeystrokeCallouts));

        public string GetMediaFolderForRemixCallouts() => Callouts(Folder("MediaFolderForRemixCallouts"),
            AnnotationCollections.ShapesWithText.Concat(AnnotationCollections.ArrowsAndLines).Concat(AnnotationCollections.Shapes));

        private static string Callouts(string folder, IEnumerable<AnnotationData> callouts)
        {
            foreach (var path in callouts.Select(callout => Path.Combine(folder, callout.FileName)).Where(path => !File.Exists(path)))
                File.WriteAllBytes(path, []);
            return folder;
        }

        public string GetFolderForDefaultCallouts() => Folder("FolderForDefaultCallouts");

        public string GetFolderForUserCallouts() => Folder("FolderForUserCallouts");

        public string GetFolderForDefaultVisualEffects() => Folder("FolderForDefaultVisualEffects");

        public string GetFolderForUserVisualEffects() => Folder("FolderForUserVisualEffects");

        public string GetFolderForDefaultAudioEffects() => Folder("FolderForDefaultAudioEffects");

        public string GetFolderForUserAudioEffects() => Folder("FolderForUserAudioEffects");

        public string GetFolderForDefaultCursorEffects() => Folder("FolderForDefaultCursorEffects");

        public string GetFolderForUserCursorEffects() => Folder("FolderForUserCursorEffects");

        public string GetFolderForDefaultLeftClickCursorEffects() => Folder("FolderForDefaultLeftClickCursorEffects");

        public string GetFolderForUserLeftClickCursorEffects() => Folder("FolderForUserLeftClickCursorEffects");

        public string GetFolderForDefaultRightClickCursorEffects() => Folder("FolderForDefaultRightClickCursorEffects");

        public string GetFolderForUserRightClickCursorEffects() => Folder("FolderForUserRightClickCursorEffects");

        public string GetFolderForDefaultBehaviorEffects() => Folder("FolderForDefaultBehaviorEffects");

        public string GetFolderForUserBehaviorEffects() => Folder("FolderForUserBehaviorEffects");

        public string GetFolderForDefaultDynamicCaptions() => Folder("FolderForDefaultDynamicCaptions");

        public string GetFolderForUserDynamicCaptions() => Folder("FolderForUserDynamicCaptions");

        public string GetPresetsRootFolderPath() => Folder("PresetsRootFolderPath");

        public string GetPresetsDefaultsFolderName() => "Defaults";

        public string GetPresetsUserFolderName() => "User";

        public string GetCamtasiaAddOnLUTsFolder() => Folder("CamtasiaAddOnLUTsFolder");

        public string GetLUTsUserFolder() => Folder("LUTsUserFolder");

        public string GetCustomCursorPacksFolder() => Folder("CustomCursorPacksFolder");

        public string GetCursorImagesFolder() => Folder("CursorImagesFolder");

        public string GetCursorSoundFxFolder() => Folder("CursorSoundFxFolder");

        public string GetKeystrokesInformationFolder() => Folder("KeystrokesInformationFolder");

        public string GetKeystrokesCommonImagesFolder() => Folder("KeystrokesCommonImagesFolder");

        public string GetBridgeEffectThumbnailImagesFolder() => Folder("BridgeEffectThumbnailImagesFolder");

        public string GetBackgroundRemovalOnnxModelFolder() => Folder("BackgroundRemovalOnnxModelFolder");

        public string GetDownloadedBackgroundRemovalOnnxModelFolder() => Folder("DownloadedBackgroundRemovalOnnxModelFolder");

        public string GetVSTFolder() => Folder("VSTFolder");
    }
}
