/*
 * Imports asset-service assets into the timeline in two stages. ImportAssetAsync and
 * ImportAssetForExistingPlaceholderAsync check sign-in and, for paid assets, entitlement. The
 * first then adds a timeline placeholder, and both hand off to the download controller. When the
 * controller raises AssetDownloadFinished, the handler subscribed in the constructor runs
 * ImportDownloadedAssetAsync. That method swaps the placeholder for either an unpacked .libzip
 * project or the plain downloaded file, then records a paid or free analytics event. The failure
 * paths in ImportAssetForExistingPlaceholderAsync and ImportDownloadedAssetAsync, and the
 * handler's catch, remove the placeholder by its metadata identifier.
 */
using SystemInterface.IO;
using InteropDependencies;
using InteropDependencies.Timeline;
using InteropDependencies.MediaBin;
using InteropDependencies.Media;
using InteropDependencies.AssetLibrary;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InteropDependencies.Registry;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.AssetService
{
    public class AssetServiceImporter : IAssetServiceImporter
    {
        /// <summary>
        /// Maximum length of the asset name used for placeholder titles and download names;
        /// GetTrimmedAssetName applies it.
        /// </summary>
        private const int AssetNameCharLimit = 26;

        private readonly IFile _fileWrap;
        private readonly IDirectory _directoryWrap;
        private readonly ITimeline _timelineGate;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IEditorInterop _editorInterop;
        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly Library.ILibraryUnpackService _libraryUnpackService;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly SharedManagedTypes.Logging.IErrorLogger _errorLogger;
        private readonly WPFCommonFiles.Analytics.IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private readonly IAssetServiceDownloadController _assetServiceDownloadController;
        private readonly IAssetServiceAccessValidator _assetServiceAccessValidator;

        public AssetServiceImporter(IFile fileWrap, IDirectory directoryWrap, ITimeline timelineGate, IMediaBinGate mediaBinGate,
                                    IAssetLibraryGate assetLibraryGate, IEditorInterop editorInterop, Library.ILibraryUnpackService libraryUnpackService,
                                    IReusableDialogWrapper reusableDialogWrapper, SharedManagedTypes.Logging.IErrorLogger errorLogger, IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker,
                                    IAssetServiceDownloadController assetServiceDownloadController, IAssetServiceAccessValidator assetServiceAccessValidator)
        {
            _fileWrap = fileWrap ?? throw new ArgumentNullException(nameof(fileWrap));
            _directoryWrap = directoryWrap ?? throw new ArgumentNullException(nameof(directoryWrap));
            _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _libraryUnpackService = libraryUnpackService ?? throw new ArgumentNullException(nameof(libraryUnpackService));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _assetServiceDownloadController = assetServiceDownloadController ?? throw new ArgumentNullException(nameof(assetServiceDownloadController));
            _assetServiceAccessValidator = assetServiceAccessValidator ?? throw new ArgumentNullException(nameof(assetServiceAccessValidator));

            // This subscription drives the second stage: each AssetDownloadFinished raised by the
            // controller lands in OnAssetDownloadFinished.
            _assetServiceDownloadController.AssetDownloadFinished += OnAssetDownloadFinished;
        }

        /// <summary>
        /// Async void because it is an event handler; any exception thrown inside the import is
        /// caught here, logged, and the placeholder is removed.
        /// </summary>
        private async void OnAssetDownloadFinished(object sender, AssetDownloadFinishedEventArgs e)
        {
            var assetDownloadData = e.AssetDownloadData;
            try
            {
                // All five values come from the download data; MetaDataIdentifier is the key used
                // to find the placeholder to replace.
                await ImportDownloadedAssetAsync( assetDownloadData.DownloadedFilePath, assetDownloadData.MetaDataIdentifier, assetDownloadData.AssetCategoryID,
                                                        assetDownloadData.AssetName, assetDownloadData.IsPaidAsset);
            }
            catch (Exception ex)
            {
                ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Importing Asset (Id:{assetDownloadData.MetaDataIdentifier}, Name:{assetDownloadData.AssetName}) failed: {ex}"));
                // Removing by MetaDataIdentifier drops the placeholder whichever step threw, for
                // example First() finding no unpacked folder after a .libzip was unzipped.
                _timelineGate.FindAndRemoveMedia(assetDownloadData.MetaDataIdentifier);
            }
        }

        /// <summary>
        /// Starts an import from an asset view model: validates it, requires sign-in and, for paid
        /// assets, entitlement, then creates the placeholder, and only after that asks the
        /// controller to download. Sign-in and entitlement failures are only logged, with no
        /// dialog, and need no cleanup because no placeholder exists yet.
        /// </summary>
        public async Task ImportAssetAsync(AssetViewModel assetVM)
        {
            // A null view model or one without FileInfos is rejected before the sign-in check is
            // reached.
            if (assetVM is null || !assetVM.FileInfos.Any())
            {
                ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"The Asset (Id:{assetVM?.Id}, Name:{assetVM?.Name}) was null or didn't have any FileInfos"));
                return;
            }

            // A false result, which the log message allows may be a cancelled sign-in, ends the
            // import without showing the user an error.
            if (!_assetServiceAccessValidator.CheckSignedIn())
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Was not able to sign in (maybe cancelled)"));
                return;
            }

            // The awaited entitlement check runs only for paid assets; free assets skip it.
            if (assetVM.IsPaidAsset && !await _assetServiceAccessValidator.CheckHasAssetEntitlementAsync())
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Did not have access for asset (Id:{assetVM.Id}, Name:{assetVM.Name})"));
                return;
            }

            // AddAssetPlaceholder passes assetVM.Id as the metadata identifier, which is the key
            // later used to replace or remove this placeholder.
            var assetPlaceholderResult = AddAssetPlaceholder(assetVM);

            // An empty MediaIds list means the timeline created nothing, so no download is
            // started.
            if (!assetPlaceholderResult.MediaIds.Any())
            {
                ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Could not create placeholder for asset (Id:{assetVM.Id}, Name:{assetVM.Name})"));
                
                return;
            }

            // The download is named with the same trimmed name that the placeholder title is built
            // from.
            string trimmedAssetName = GetTrimmedAssetName(assetVM);

            await _assetServiceDownloadController.DownloadAssetForPlaceholderAsync(trimmedAssetName, assetVM);
        }

        /// <summary>
        /// Resumes an import for a placeholder already on the timeline, identified by
        /// metaDataIdentifier. Unlike ImportAssetAsync, each rejected check removes that
        /// placeholder, because here it exists before any check runs. On success the controller
        /// receives the caller's download path, category, name and paid flag directly.
        /// </summary>
        public async Task ImportAssetForExistingPlaceholderAsync(string metaDataIdentifier, string assetServiceDownloadPath, string assetCategoryID, string assetName, bool isPaidAsset)
        {
            if (!_assetServiceAccessValidator.CheckSignedIn())
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Did not sign in (maybe cancelled)"));
                _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
                return;
            }

            if (isPaidAsset && !await _assetServiceAccessValidator.CheckHasAssetEntitlementAsync())
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Did not have access to asset (Id:{metaDataIdentifier}, Name:{assetName})"));
                _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
                return;
            }

            await _assetServiceDownloadController.DownloadAssetForPlaceholderAsync(metaDataIdentifier, assetServiceDownloadPath, assetCategoryID, assetName, isPaidAsset);
        }

        /// <summary>
        /// Builds the placeholder from the view model: the formatted name, the duration from
        /// GetPlaceholderDuration, and the pixel width and height of the file info the download
        /// controller picks for this asset, with the asset Id as metadata identifier.
        /// </summary>
        public CreatedObjectIds AddAssetPlaceholder(AssetViewModel assetVM)
        {
            var placeholderName = GetPlaceholderName(assetVM);
            var placeholderDuration = GetPlaceholderDuration(assetVM);
            var fileInfo = AssetServiceDownloadController.GetDownloadFileInfoForAsset(assetVM);
            return _timelineGate.AddPlaceholder(placeholderName, assetVM.Id, placeholderDuration, new System.Windows.Size(fileInfo.WidthInPixels, fileInfo.HeightInPixels));
        }

        
        /// <summary>
        /// Overload for callers that already hold the placeholder values plus a target track and
        /// position; it forwards them unchanged to the timeline.
        /// </summary>
        public CreatedObjectIds AddAssetPlaceholder(string placeholderName, string metaDataIdentifier, double durationInSeconds, System.Windows.Size dimensions, ObjectId trackId, long trackPosition)
        {
            return _timelineGate.AddPlaceholder(placeholderName, metaDataIdentifier, durationInSeconds, dimensions, trackId, trackPosition);
        }

        /// <summary>
        /// A null name becomes empty. Names of at most 26 characters are returned as they are;
        /// longer ones are cut to 26 and then trimmed, e.g. a 30-character name whose 26th
        /// character is a space yields 25 characters. Whitespace is trimmed only on the cut path.
        /// </summary>
        public string GetTrimmedAssetName(AssetViewModel assetVM)
        {
            var assetName = assetVM.Name ?? string.Empty;
            return assetName.Length <= AssetNameCharLimit
                    ? assetName
                    : assetName.Substring(0, AssetNameCharLimit).Trim();
        }

        /// <summary>
        /// Inserts the trimmed name into the localized placeholder format string, so the
        /// 26-character limit also bounds the name part of the title.
        /// </summary>
        public string GetPlaceholderName(AssetViewModel assetVM)
        {
            var trimmedAssetName = GetTrimmedAssetName(assetVM);
            return string.Format(WPFElementsRes.Properties.Resources.IDS_AssetService_PlaceholderName, trimmedAssetName);
        }

        /// <summary>
        /// Uses the asset's own duration unless it is exactly zero; only then does it read the
        /// native default clip duration config value and divide it by 1000, e.g. 5000 gives 5.
        /// </summary>
        public double GetPlaceholderDuration(AssetViewModel assetVM)
        {
            double duration = assetVM.DurationInSeconds;
            if (duration == 0)
            {
                duration = _editorInterop.GetNativeConfigIntValue(NativeConfigType.DefaultClipDurationInSeconds) / 1000;
            }

            return duration;
        }

        /// <summary>
        /// Second import stage, run from the download-finished handler. It checks that the file
        /// exists, then branches on the extension. A .libzip is unpacked and its project replaces
        /// the placeholder; any other file must be accepted by the media bin and then replaces the
        /// placeholder directly. The analytics event is sent only after one of these replacements
        /// returns.
        /// </summary>
        private async Task ImportDownloadedAssetAsync(string downloadedFilePath, string metaDataIdentifier, string assetCategoryID, string assetName, bool isPaidAsset)
        {
            if (!_fileWrap.Exists(downloadedFilePath))
            {
                ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"The downloaded file: {downloadedFilePath} for Asset (Id:{metaDataIdentifier}, Name:{assetName}) does not exist"));
                _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
                return;
            }

            if (IsLibzip(downloadedFilePath))
            {
                // The archive is unpacked next to itself, into the download file's own directory.
                var outputLocation = Path.GetDirectoryName(downloadedFilePath);
                var unzipSuccessful = await _libraryUnpackService.UnzipLibzipToDestinationAsync(downloadedFilePath, outputLocation); 

                if (!unzipSuccessful)
                {
                    ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);

                    _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"The libzlip file: {downloadedFilePath} for Asset (Id:{metaDataIdentifier}, Name:{assetName}) could not be unzipped"));
                    _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
                    
                    return;
                }

                // Takes the first subdirectory of that directory as the unpacked content and the
                // first *.assetproj file inside it; First() throws when there is no subdirectory,
                // and that exception reaches the catch in OnAssetDownloadFinished.
                var unzippedDownloadLocation = _directoryWrap.GetDirectories(outputLocation).First();
                var assetFile = _directoryWrap.GetFiles(unzippedDownloadLocation, NeverTranslateNS.NeverTranslateClass.NeverTranslate("*.assetproj")).FirstOrDefault();
                _assetLibraryGate.FindAndReplaceMediaOnTimelineWithAsset(metaDataIdentifier, assetFile);
                
                // The .libzip archive is deleted only after the placeholder has been replaced; the
                // unpacked folder is left in place.
                _fileWrap.Delete(downloadedFilePath);
            }
            else
            {
                // Checked before replacing, so a file the media bin refuses leads to the
                // placeholder being removed instead of swapped.
                if (!_mediaBinGate.CanAddSourceToProject(downloadedFilePath))
                {
                    ShowErrorMessage(WPFElementsRes.Properties.Resources.IDS_AssetService_ImportError_Generic);
                    
                    _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"The sources for asset (Id:{metaDataIdentifier}, Name:{assetName}) could not be added to the media bin"));
                    _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
                    
                    return;
                }

                _timelineGate.FindAndReplaceMediaWithFile(metaDataIdentifier, downloadedFilePath);
            }

            // Reached only when one of the two replacement paths completes; the paid flag picks
            // which event is tracked, both keyed by category and metadata identifier.
            if (isPaidAsset)
            {
                _assetServiceAnalyticsEventTracker.PaidAssetAddedToTimeline(assetCategoryID, metaDataIdentifier);
            }
            else
            {
                _assetServiceAnalyticsEventTracker.FreeAssetAddedToTimeline(assetCategoryID, metaDataIdentifier);
            }
        }

        /// <summary>
        /// Case-insensitive suffix test, so both pack.libzip and PACK.LIBZIP take the unpack path.
        /// </summary>
        private bool IsLibzip(string downloadFilePath) => downloadFilePath.EndsWith(NeverTranslateNS.NeverTranslateClass.NeverTranslate(".libzip"), StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// Every user-facing error in this class goes through this modal dialog with the error
        /// image.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            _reusableDialogWrapper.ShowModal(message, MessageBoxContentImage.Error);
        }
    }
}
