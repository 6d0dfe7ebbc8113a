/*
 * Routes content arriving from outside the timeline UI to the right importer. Explorer drops are
 * sorted by file type in a fixed priority: media is imported and placed on the active timeline at
 * once, while every other kind is deferred to the dispatcher. Asset service drops go to the asset
 * service importer. The native editor's media-validity queries are answered from the
 * supported-extension checker. Requests from the timeline mediator and the bridge event share one
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using Prism.Events;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Analytics;
using InteropDependencies.AssetService;
using InteropDependencies.Project;
using WPFCommonFiles;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCamtasia.Library;
using WPFCamtasia.Packaging;
using WPFCamtasia.Project;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.LUTs;
using WPFCommonFiles.MediaBin;
using WPFCommonFiles.Mediators;
using WPFCommonFiles.Project;
using WPFSharedFiles.Services;
using WPFTimeline.Mediators;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFCamtasia.DragState
{
    /// <summary>
    /// Handles drops from the native editor, and the requests (from the command line and the
    /// bridge) to put a file on an empty timeline. The constructor subscribes to these events, and
    /// CleanUp must be called to remove them.
    /// </summary>
    public class DroppedContentHandler : IDroppedContentHandler
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IDispatcherService _dispatcherService;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly IMediaImporter _mediaImporter;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTracker;
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly IProjectImporter _projectImporter;
        private readonly IProjectLoader _projectLoader;
        private readonly ILUTFileImporter _lutFileImporter;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;
        private readonly IPackageImporter _packageImporter;
        private readonly IAssetServiceImporter _assetServiceImporter;
        private readonly ILibzipMediator _libzipMediator;
        private readonly ITimelineMediaMediator _timelineMediaMediator;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Every dependency is required. The subscriptions at the end are made only after all
        /// fields are assigned, so no handler can run against an unset field.
        /// </summary>
        public DroppedContentHandler(IEditorInterop editorInterop,
            IDispatcherService dispatcherService,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            IMediaImporter mediaImporter,
            ITimelineTabContainerViewModel timelineTabContainerViewModel,
            IEditingAnalyticsEventTracker editingAnalyticsEventTracker,
            IOpenProjectHelper openProjectHelper,
            IProjectImporter projectImporter,
            IProjectLoader  projectLoader,
            IImportConflictResolverFactory importConflictResolverFactory,
            IPackageImporter packageImporter,
            ILUTFileImporter lutFileImporter,
            IAssetServiceImporter assetServiceImporter,
            ILibzipMediator libzipMediator,
            ITimelineMediaMediator timelineMediaMediator,
            IEventAggregator eventAggregator)

        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _mediaImporter = mediaImporter ?? throw new ArgumentNullException(nameof(mediaImporter));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _editingAnalyticsEventTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
            _projectLoader = projectLoader ?? throw new ArgumentNullException(nameof(projectLoader));
            _importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
            _packageImporter = packageImporter ?? throw new ArgumentNullException(nameof(packageImporter));
            _lutFileImporter = lutFileImporter ?? throw new ArgumentNullException(nameof(lutFileImporter));
            _assetServiceImporter = assetServiceImporter ?? throw new ArgumentNullException(nameof(assetServiceImporter));
            _libzipMediator = libzipMediator ?? throw new ArgumentNullException(nameof(libzipMediator));
            _timelineMediaMediator = timelineMediaMediator ?? throw new ArgumentNullException(nameof(timelineMediaMediator));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            _editorInterop.DropFilesFromExplorer += DropFilesFromExplorerHandler;
            _editorInterop.DropFromAssetService += DropFromAssetServiceHandler;
            _editorInterop.IsValidImportMedia += IsValidImportMediaHandler;
            _timelineMediaMediator.AddMediaToEmptyTimelineRequested += AddMediaToEmptyTimelineRequestedHandler;
            _eventAggregator.GetEvent<BridgeAddToEmptyTimelineEvent>().Subscribe(AddMediaToEmptyTimeline);
        }

        /// <summary>
        /// Judges a file by its extension alone: Path.GetExtension gives ".mp4" for "clip.mp4", and
        /// the checker decides whether that extension is supported.
        /// </summary>
        private bool IsValidImportMediaFile(string file)
        {
            return _supportedFileExtensionChecker.IsExtensionSupported(System.IO.Path.GetExtension(file));
        }

        /// <summary>
        /// Only the first matching category is handled, in the order media, libzip, project,
        /// template, package, LUT. A drop of a supported media file together with a project file
        /// imports just the media; a drop matching nothing is ignored.
        /// </summary>
        private void DropFilesFromExplorerHandler(object sender, DropFilesFromExplorerEventArgs dropFilesFromExplorerArgs)
        {
            var mediaFiles = dropFilesFromExplorerArgs.Files.Where(IsValidImportMediaFile).ToArray();
            if (mediaFiles.Any())
            {
                // Media is handled synchronously. Files are first imported into the internal media
                // bin, and the returned bin paths, not the dropped paths, are added to the active
                // mixer's timeline. The resulting media ids are then reported to analytics.
                var newMediaPaths = _mediaImporter.ImportFiles(mediaFiles, ImportOrigin.DropExplorer, ImportSource.InternalMediaBin);
                var objectIds = _editorInterop.GetMediaBinGate().AddMediaToTimeline(_timelineTabContainerViewModel.ActiveMediaHost.MixerId, newMediaPaths.ToList());
                _editingAnalyticsEventTracker.TrackAddedMediaToTimeline(objectIds.MediaIds);

                return;
            }

            // These Where queries are lazy. Those captured by BeginInvoke are enumerated again
            // when the dispatcher runs them, over the same Files collection.
            var libzipFiles = dropFilesFromExplorerArgs.Files.Where(file => LibraryHelper.HasValidLibzipExtension(file)); 
            if (libzipFiles.Any())
            {
                _dispatcherService.BeginInvoke(() => DropLibzipsFromExplorer(libzipFiles));
                return;
            }

            var projectFiles = dropFilesFromExplorerArgs.Files.Where(file => _openProjectHelper.HasValidZippedProjectExtension(file) ||
                                                                             _openProjectHelper.HasValidProjectExtension(file) || _openProjectHelper.HasValidCamtasiaOnlineProjectExtension(file));
            if (projectFiles.Any())
            {
                // Every matching project file is handed over, but DropProjectOrZipFromExplorer
                // acts on the first only, except for .cube.
                _dispatcherService.BeginInvoke(() => DropProjectOrZipFromExplorer(projectFiles));
                return;
            }

            var templateFiles = dropFilesFromExplorerArgs.Files.Where(file => _openProjectHelper.HasValidProjectTemplateExtension(file));
            if (templateFiles.Any())
            {
                // Only the first template is imported even if several are dropped, and a fresh
                // conflict resolver is created for it.
                _dispatcherService.BeginInvoke(() => _projectImporter.ImportFileAsTemplate(templateFiles.First(), _importConflictResolverFactory.Create(), true));
                return;
            }

            // Package and LUT extensions are compared after ToLower, so ".CUBE" matches ".cube".
            // As with templates, only the first package is imported.
            var packageFiles = dropFilesFromExplorerArgs.Files.Where(file => System.IO.Path.GetExtension(file).ToLower() == ".campackage");
            if (packageFiles.Any())
            {
                _dispatcherService.BeginInvoke(() => _packageImporter.ImportAsync(packageFiles.First()));
                return;
            }

            var lutFiles = dropFilesFromExplorerArgs.Files.Where(file => System.IO.Path.GetExtension(file).ToLower() == ".cube");
            if (lutFiles.Any())
            {
                // Unlike templates and packages, all dropped LUT files are passed on together.
                _dispatcherService.BeginInvoke(() => _lutFileImporter.ImportFilesFromDragDrop(lutFiles));
                return;
            }
        }

        private void DropFromAssetServiceHandler(object sender, DropFromAssetServiceEventArgs dropFromAssetServiceEventArgs)
        {
            // Passes the asset's identifier, download path, category, name and paid flag straight
            // through to fill an existing placeholder.
            _assetServiceImporter.ImportAssetForExistingPlaceholderAsync(
                dropFromAssetServiceEventArgs.AssetMetaDataIdentifier, 
                      dropFromAssetServiceEventArgs.AssetServiceDownloadPath,
                dropFromAssetServiceEventArgs.AssetCategoryID, 
                dropFromAssetServiceEventArgs.AssetName, 
                dropFromAssetServiceEventArgs.AssetIsPaidAsset);
        }

        /// <summary>
        /// Answers a query from the native editor by writing the answer into the event arguments.
        /// It uses the same extension rule as Explorer media drops.
        /// </summary>
        private void IsValidImportMediaHandler(object sender, IsValidImportMediaEventArgs e)
        {
            e.Result = IsValidImportMediaFile(e.MediaFile);
        }

        /// <summary>
        /// Shares AddMediaToEmptyTimeline with the bridge event subscribed in the constructor, so
        /// both request sources behave the same.
        /// </summary>
        private void AddMediaToEmptyTimelineRequestedHandler(object sender, AddMediaToEmptyTimelineEventArgs e)
        {
            AddMediaToEmptyTimeline(e.FileName);
        }

        /// <summary>
        /// The file, already imported by the requester, goes onto the active timeline only while
        /// the timeline is empty; otherwise it stays in the media bin.
        /// </summary>
        private void AddMediaToEmptyTimeline(string file)
        {
            if (_editorInterop.IsTimelineEmpty())
            {
                // Uses the active media host's mixer, so with several timeline tabs the file goes
                // to whichever tab is active.
                _editorInterop.GetMediaBinGate().AddMediaToTimeline(_timelineTabContainerViewModel.ActiveMediaHost.MixerId, [file]);
            }
        }

        public void DropLibzipsFromExplorer(IEnumerable<string> libzipFiles)
        {
            _libzipMediator.RequestImportLibzips(libzipFiles);
        }

        /// <summary>
        /// Uses invariant-culture, case-insensitive comparison, so ".TSCPROJ" matches ".tscproj".
        /// </summary>
        static bool FileExtensionsMatch(string ext1, string ext2)
        {
            return ext1.Equals(ext2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Acts on the first file only, except for .cube, which passes the whole sequence. An empty
        /// sequence, or a null or empty first path, returns at once. An extension matching no
        /// branch does nothing.
        /// </summary>
        public void DropProjectOrZipFromExplorer(IEnumerable<string> files)
        {
            var file = files.FirstOrDefault();
            if (string.IsNullOrEmpty(file))
                return;

            var ext = System.IO.Path.GetExtension(file);

            // A plain .zip is imported as a zipped project, the same as .tscprojzip.
            if (FileExtensionsMatch(ext, ".zip") ||
                FileExtensionsMatch(ext, ".tscprojzip"))
            {
                _projectImporter.ImportZippedProject(file);
                return;
            }

            if (FileExtensionsMatch(ext, ".camtemplate"))
            {
                _projectImporter.ImportFileAsTemplate(file, _importConflictResolverFactory.Create(), true);
                return;
            }

            if (FileExtensionsMatch(ext, ".campackage"))
            {
                _packageImporter.ImportAsync(file);
                return;
            }

            if (FileExtensionsMatch(ext, ".cube"))
            {
                _lutFileImporter.ImportFilesFromDragDrop(files);
                return;
            }

            if (FileExtensionsMatch(ext, ".tscproj"))
            {
                // To check if the dropped folder is valid.
                if (_openProjectHelper.IsProjectFolder(file))
                {
                    // To open `camproj`or `tscproj` that might located inside the dropped folder.
                    var projPath = _openProjectHelper.ResolveProjectFileFromProjectFolder(file);
                    if (!string.IsNullOrEmpty(projPath))
                        file = projPath;
                }
                // The display name is the file name without extension, taken after any folder
                // resolution. A project resolved inside a folder is therefore named after that
                // inner file.
                _projectLoader.OpenProject(file, System.IO.Path.GetFileNameWithoutExtension(file));
            }
        }

        /// <summary>
        /// Passes straight to the native editor, without the extension filtering used for timeline
        /// drops.
        /// </summary>
        public void DropFromExplorerToLibrary(List<string> filePath, string destinationName)
        {
            _editorInterop.DropFromExplorerToLibrary(filePath, destinationName);
        }

        /// <summary>
        /// Removes the five subscriptions made in the constructor. Afterwards, none of this
        /// object's handlers receive drops, validity queries or empty-timeline requests from these
        /// sources.
        /// </summary>
        public void CleanUp()
        {
            _editorInterop.DropFilesFromExplorer -= DropFilesFromExplorerHandler;
            _editorInterop.DropFromAssetService -= DropFromAssetServiceHandler;
            _editorInterop.IsValidImportMedia -= IsValidImportMediaHandler;
            _timelineMediaMediator.AddMediaToEmptyTimelineRequested -= AddMediaToEmptyTimelineRequestedHandler;
            _eventAggregator.GetEvent<BridgeAddToEmptyTimelineEvent>().Unsubscribe(AddMediaToEmptyTimeline);
        }
    }
}
