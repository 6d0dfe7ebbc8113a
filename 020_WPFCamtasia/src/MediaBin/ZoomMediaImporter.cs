/*
 * Takes media files handed back by an import plugin, moves them into a new unique folder under the
 * documents path, then routes them one of two ways depending on the plugin's spec strings. If the
 * specs contain the exact importToRev entry, the bridge launcher is started with the best match
 * among the recorded views. Otherwise the files go into the media bin, are put on new tracks of
 * the active timeline, and analytics record full or partial success. The lazily built command
 * looks up the plugin by id and passes this object as its listener, so the plugin calls back into
 * ImportComplete.
 */
using CamtasiaGeneration.Analytics;
using Downloads;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using WPFCommonControls;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.MediaBin;
using WPFCommonViewModel.Command;
using WPFSharedFiles;
using WPFTimeline.ViewModel.TimelineViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using NeverTranslateNS;

namespace WPFCamtasia.MediaBin
{
    using Analytics = InteropDependencies.Analytics;

    public class ZoomMediaImporter : IImportListener
    {
        /// <summary>
        /// Each view prefix ends in " |" so that StartsWith keeps them apart:
        /// "shared_screen_with_speaker_view | x" does not start with "shared_screen |". A spec is
        /// read as prefix, pipe, then a path.
        /// </summary>
        private const string ZoomImportFolderName = "Zoom Meetings";
        private const string ImportToRevSpec = "importToRev";
        private const string ActiveSpeakerSpec = "active_speaker |";
        private const string SharedScreenSpec = "shared_screen |";
        private const string SharedScreenWithActiveSpeakerSpec = "shared_screen_with_speaker_view |";
        private const string SharedScreenWithGalleryViewSpec = "shared_screen_with_gallery_view |";

        private readonly IMediaImporter _mediaImporter;
        private readonly IDirectory _directory;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IGuidGenerator _guidGenerator;
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly Analytics.IAnalyticsGate _analyticsGate;
        private readonly IBridgeLauncher _bridgeLauncher;
        /// <summary>
        /// Built on first read of ImportZoomCommand and reused afterwards.
        /// </summary>
        private ICommand _importZoomCommand;

        public ZoomMediaImporter(
            IMediaImporter mediaImporter,
            IDirectory directory,
            IUniqueNameCreator uniqueNameCreator,
            IGuidGenerator guidGenerator,
            IHardDriveStorage hardDriveStorage,
            IMediaBinGate mediaBinGate,
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            Analytics.IAnalyticsGate analyticsGate,
            IBridgeLauncher bridgeLauncher)
        {
            _mediaImporter = mediaImporter ?? throw new ArgumentNullException(nameof(mediaImporter));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _guidGenerator = guidGenerator ?? throw new ArgumentNullException(nameof(guidGenerator));
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
            _bridgeLauncher = bridgeLauncher ?? throw new ArgumentNullException(nameof(bridgeLauncher));
        }

        /// <summary>
        /// Callback from the plugin; specs decide between the bridge route and the media bin route.
        /// </summary>
        public void ImportComplete(IEnumerable<string> filePaths, IEnumerable<string> fileName, bool successful, IEnumerable<string> specs)
        {
            // Every call gets a fresh folder, so files from separate imports never share a
            // directory.
            var zoomImportFolder = SetupZoomImportDirectory();

            var copiedFiles = new List<string>();

            foreach (var filePath in filePaths)
            {
                string copiedFile = Path.Combine(zoomImportFolder, Path.GetFileName(filePath));
                // The source file is moved, not copied. Two inputs with the same file name end up
                // at one target, the later replacing the earlier, and copiedFiles then lists that
                // path twice.
                _hardDriveStorage.MoveFileWithReplace(filePath, copiedFile);
                copiedFiles.Add(copiedFile);
            }

            // This is an exact, case-sensitive match on the whole entry, unlike the prefix
            // matching used for the view specs. The early return skips media bin import and
            // success tracking.
            if (specs.Contains(ImportToRevSpec))
            {
                _analyticsGate.TrackImportedMedia(copiedFiles, Analytics.ImportOrigin.Zoom, Analytics.ImportSource.Plugin);
                ImportZoomMediasToRev(copiedFiles, specs);
                return;
            }

            // The result is compared by string against copiedFiles below, so it must hold the same
            // path strings.
            var importedMedia = _mediaImporter.ImportFiles(copiedFiles, Analytics.ImportOrigin.Zoom, Analytics.ImportSource.Plugin).ToList();

            _mediaBinGate.AddMediaToTimelineOnNewTracks(
                _timelineTabContainerViewModel.ActiveMediaHost.MixerId,
                importedMedia);

            // For example, three moved files with two imported leaves one in the difference, so
            // this counts as partial. An empty input list leaves nothing in the difference and is
            // counted as success.
            if (copiedFiles.Except(importedMedia).Any())
            {
                _analyticsGate.Track(AnalyticsCategoryTypes.MediaBin, AnalyticsEventTypes.ZoomImportPartialSuccess);
            }
            else
            {
                _analyticsGate.Track(AnalyticsCategoryTypes.MediaBin, AnalyticsEventTypes.ZoomImportSuccess);
            }
        }

        private string SetupZoomImportDirectory()
        {
            // The parent folder is created before the GUID subfolder so the nested path can be
            // made.
            string importFolderPath = Path.Combine(ProgramInfo.GetCamtasiaDocumentsPath(), ZoomImportFolderName);
            _directory.CreateDirectory(importFolderPath);

            // A GUID name is expected to be new already; GetUniqueDirectory adjusts it if a folder
            // with that name exists.
            var uniqueImportDirectory = _uniqueNameCreator.GetUniqueDirectory(Path.Combine(importFolderPath, _guidGenerator.GetNewGuid().ToString()), null);
            _directory.CreateDirectory(uniqueImportDirectory);
            return uniqueImportDirectory;
        }

        /// <summary>
        /// Called with no arguments by the command. Being async void, nothing awaits it, so the
        /// command returns before the plugin finishes.
        /// </summary>
        private async void ImportZoomMedia()
        {
            // The id is compared exactly, and case-sensitively, with each module's PluginId.
            string zoomPluginId = NeverTranslateClass.NeverTranslate("{6E6C4775-267C-4656-A71C-01F7AD07F1FC}");

            // Nothing is imported if no import module with this id is registered.
            var zoomPlugin = FeatureProvider.Instance.GetModules<ObsaDex.ExtensibilityFramework.Plugins.Import.ObsaDexImport>()
                .FirstOrDefault(op => op.PluginId == zoomPluginId);
            if (zoomPlugin == null)
            {
                return;
            }

            await ImportFromPluginAsync(zoomPlugin);
        }

        /// <summary>
        /// The plugin receives this instance as its listener and reports its files through
        /// ImportComplete.
        /// </summary>
        public async System.Threading.Tasks.Task ImportFromPluginAsync(ObsaDex.ExtensibilityFramework.Plugins.Import.ObsaDexImport plugin)
        {
            await plugin.ImportFilesAsync(this);
        }

        /// <summary>
        /// An empty string in any of the four paths means that view was not found; FirstOrDefault
        /// yields null, which the IsNullOrEmpty checks treat the same way.
        /// </summary>
        private void ImportZoomMediasToRev(IEnumerable<string> zoomImportFilePaths, IEnumerable<string> specs)
        {
            string screenFilePath = string.Empty;
            string activeSpeakerFilePath = string.Empty;
            string screenWithCameraFilePath = string.Empty;
            string screenWithGalleryViewFilePath = string.Empty;

            // When several specs share a prefix, only the first is used.
            string sharedScreenSpec = specs.FirstOrDefault(s => s.StartsWith(SharedScreenSpec));
            string activeSpeakerSpec = specs.FirstOrDefault(s => s.StartsWith(ActiveSpeakerSpec));
            string sharedScreenWithActiveSpeakerSpec = specs.FirstOrDefault(s => s.StartsWith(SharedScreenWithActiveSpeakerSpec));
            string sharedScreenWithGalleryViewSpec = specs.FirstOrDefault(s => s.StartsWith(SharedScreenWithGalleryViewSpec));

            if (!string.IsNullOrEmpty(sharedScreenSpec))
            {
                // Only the text between the first and second pipes is used. "shared_screen |
                // C:\rec\a.MP4" gives "a.MP4", which matches a moved file named "a.mp4" because
                // the comparison ignores case.
                string screenFileName = Path.GetFileName(sharedScreenSpec.Split('|')[1].Trim());
                screenFilePath = zoomImportFilePaths.FirstOrDefault(zifp => Path.GetFileName(zifp).Equals(screenFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            if (!string.IsNullOrEmpty(activeSpeakerSpec))
            {
                string activeSpeakerFileName = Path.GetFileName(activeSpeakerSpec.Split('|')[1].Trim());
                activeSpeakerFilePath = zoomImportFilePaths.FirstOrDefault(zifp => Path.GetFileName(zifp).Equals(activeSpeakerFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            if (!string.IsNullOrEmpty(sharedScreenWithActiveSpeakerSpec))
            {
                string screenWithCameraFileName = Path.GetFileName(sharedScreenWithActiveSpeakerSpec.Split('|')[1].Trim());
                screenWithCameraFilePath = zoomImportFilePaths.FirstOrDefault(zifp => Path.GetFileName(zifp).Equals(screenWithCameraFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            if (!string.IsNullOrEmpty(sharedScreenWithGalleryViewSpec))
            {
                string screenWithGalleryViewFileName = Path.GetFileName(sharedScreenWithGalleryViewSpec.Split('|')[1].Trim());
                screenWithGalleryViewFilePath = zoomImportFilePaths.FirstOrDefault(zifp => Path.GetFileName(zifp).Equals(screenWithGalleryViewFileName, StringComparison.CurrentCultureIgnoreCase));
            }

            // Priority order: screen and active speaker together go to the multi-file launch.
            // Otherwise one file is launched, in this order: screen with speaker view, screen with
            // gallery view, screen alone, speaker alone. If none matched, nothing is launched.
            if (!string.IsNullOrEmpty(screenFilePath) && !string.IsNullOrEmpty(activeSpeakerFilePath))
            {
                _bridgeLauncher.LaunchForMultiFiles(BridgeInitiatorId.Zoom, screenFilePath, activeSpeakerFilePath);
            }
            else if (!string.IsNullOrEmpty(screenWithCameraFilePath))
            {
                _bridgeLauncher.Launch(BridgeInitiatorId.Zoom, screenWithCameraFilePath);
            }
            else if (!string.IsNullOrEmpty(screenWithGalleryViewFilePath))
            {
                _bridgeLauncher.Launch(BridgeInitiatorId.Zoom, screenWithGalleryViewFilePath);
            }
            else if (!string.IsNullOrEmpty(screenFilePath))
            {
                _bridgeLauncher.Launch(BridgeInitiatorId.Zoom, screenFilePath);
            }
            else if (!string.IsNullOrEmpty(activeSpeakerFilePath))
            {
                _bridgeLauncher.Launch(BridgeInitiatorId.Zoom, activeSpeakerFilePath);
            }
        }

        /// <summary>
        /// ImportZoomMedia runs each time the command executes, so every run looks up the plugin
        /// again.
        /// </summary>
        public ICommand ImportZoomCommand => _importZoomCommand ?? (_importZoomCommand = new ActionCommand(ImportZoomMedia));
    }
}
