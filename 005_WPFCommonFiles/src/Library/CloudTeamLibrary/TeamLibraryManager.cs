/*
 * Puts team library assets on the timeline in two phases: a sized placeholder is added at once
 * under the asset's identifier, then the file is downloaded and swapped in for that placeholder.
 * Adding assets from the library runs both phases, while drops from a drag (raised by the editor
 * interop) only run the download-and-replace phase. Any failure is logged and the placeholder with
 * that identifier is removed, so the timeline is not left with a placeholder that never gets its
 * media. The identifier from TeamLibraryHelper.AssetIdentifier is the key shared by the
 * placeholder, the replacement and the removal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.AssetLibrary;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public class TeamLibraryManager : ITeamLibraryManager
    {
        private const int _assetNameCharLimit = 26; // Arbitrary limit set by UX team
        private readonly ITeamLibraryRetriever _teamLibraryRetriever;
        private readonly ITeamLibraryFileManager _teamLibraryFileManager;
        private readonly ITimeline _timelineGate;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IErrorLogger _errorLogger;
        private readonly IEditorInterop _editorInterop;

        public TeamLibraryManager(
            ITeamLibraryRetriever teamLibraryRetriever,
            ITeamLibraryFileManager teamLibraryFileManager,
            ITimeline timeline,
            IEditorInterop editorInterop,
            IMediaBinGate mediaBinGate,
            IErrorLogger errorLogger)
        {
            // Every dependency is required; a null one throws ArgumentNullException.
            this._teamLibraryRetriever = teamLibraryRetriever ?? throw new ArgumentNullException(nameof(teamLibraryRetriever));
            this._teamLibraryFileManager = teamLibraryFileManager ?? throw new ArgumentNullException(nameof(teamLibraryFileManager));
            this._timelineGate = timeline ?? throw new ArgumentNullException(nameof(timeline));
            this._editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            this._mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            this._errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

            // Subscribed at construction, so every drop from a team asset drag reaches this
            // instance for as long as the interop holds it.
            this._editorInterop.DropFromTeamAsset += this.DropFromTeamAssetHandler;
        }

        /// <summary>
        /// The returned tasks are not awaited: each call runs synchronously up to its first await,
        /// so every placeholder is added before this returns while downloads finish later; errors
        /// are handled inside each call.
        /// </summary>
        public void AddAssetsToTimeline(IEnumerable<AssetViewModel> teamAssets)
        {
            foreach (AssetViewModel asset in teamAssets)
            {
                this.AddAssetToTimelineAsync(asset);
            }
        }

        private async Task AddAssetToTimelineAsync(AssetViewModel asset)
        {
            try
            {
                // add placeholder to timeline
                CreatedObjectIds createdObjectIds = this.AddTeamAssetPlaceholder(asset);
                // An empty result means no placeholder was created, so the download is skipped and
                // nothing needs removing.
                if (!createdObjectIds.MediaIds.Any())
                {
                    this._errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"Could not create placeholder for asset (Id:{asset.AssetHash}, Name:{asset.ItemName})"));
                    return;
                }

                // add source to placeholder
                string assetFilePath = this._teamLibraryFileManager.GetAssetFilePath(asset);
                // The identifier passed here must be the one used for the placeholder, or the
                // replacement step will not find it.
                await this.DownloadAssetForPlaceholderAsync(assetFilePath, asset.AssetHash, TeamLibraryHelper.AssetIdentifier(asset));
            }
            catch (Exception e)
            {
                this._errorLogger.LogException(e);
                // Removal by identifier also covers failures after the placeholder was added, such
                // as a failed download or a missing file.
                this._timelineGate.FindAndRemoveMedia(TeamLibraryHelper.AssetIdentifier(asset)); // remove placeholder if it was added
            }
        }

        /// <summary>
        /// The download is awaited before the file is checked, and any exception goes to the
        /// caller's catch, which removes the placeholder.
        /// </summary>
        private async Task DownloadAssetForPlaceholderAsync(string assetFilePath, string assetHash, string assetIdentifier)
        {
            await this._teamLibraryRetriever.DownloadAssetsAsync(assetFilePath, assetHash);
            this.AddDownloadedAsset(assetFilePath, assetIdentifier);
        }

        private void AddDownloadedAsset(string assetFilePath, string assetIdentifier)
        {
            // Throws rather than replacing, so a download that produced no file ends in removal of
            // the placeholder.
            if (!this._teamLibraryFileManager.AssetExists(assetFilePath))
            {
                throw new FileNotFoundException($"Asset file does not exist (FilePath:{assetFilePath})");
            }

            // The media bin is asked first, so a file it cannot accept never replaces the
            // placeholder.
            if (!this._mediaBinGate.CanAddSourceToProject(assetFilePath))
            {
                throw new InvalidOperationException($"The sources for asset (FilePath:{assetFilePath}) could not be added to the media bin");
            }

            // replace placeholder with downloaded source
            this._timelineGate.FindAndReplaceMediaWithFile(assetIdentifier, assetFilePath);
        }

        private CreatedObjectIds AddTeamAssetPlaceholder(AssetViewModel assetVM)
        {
            string assetName = this.GetPlaceholderName(assetVM);
            // A duration of 300 at frame rate 30 gives a 10 second placeholder.
            double placeholderDurationInSeconds = assetVM.ItemDuration / assetVM.FrameRate;

            return this._timelineGate.AddPlaceholder(
                assetName,
                TeamLibraryHelper.AssetIdentifier(assetVM),
                placeholderDurationInSeconds,
                new System.Windows.Size(assetVM.ItemDimensions.Item1, assetVM.ItemDimensions.Item2));
        }

        private string GetPlaceholderName(AssetViewModel assetVM)
        {
            // A null name becomes empty; a name over 26 characters is cut to its first 26 and
            // trimmed, so a cut that ends on spaces gives fewer than 26.
            string placeholderName = assetVM.ItemName ?? string.Empty;
            if (placeholderName.Length > _assetNameCharLimit)
            {
                placeholderName = placeholderName.Substring(0, _assetNameCharLimit)
                                                 .Trim();
            }

            // The shortened name is inserted into the localized placeholder format string.
            return string.Format(Resources.IDS_AssetService_PlaceholderName, placeholderName);
        }

        /// <summary>
        /// Public form for callers that already know the identifier, duration, size, track and
        /// position, such as a drop target.
        /// </summary>
        public CreatedObjectIds AddTeamAssetPlaceholder(string itemName, string identifier, double placeholderDurationInSeconds, System.Windows.Size itemDimensions, ObjectId trackId, long trackPosition)
        {
            return this._timelineGate.AddPlaceholder(
                itemName,
                identifier,
                placeholderDurationInSeconds,
                itemDimensions,
                trackId,
                trackPosition);
        }

        //Extra "async void" DropFromTeamAssetHandler method is used because the method is subscribed to an Event Handler and it cannot be easily converted into "async Task".
        // It could be convereted into "async Task" but all of the places where it is used in tests had be convereted into "async Task" method to test properly.
        // "DropFromTeamAssetHandlerAsync" method is created to avoid duplication
        private async void DropFromTeamAssetHandler(object sender, DropFromTeamAssetEventArgs e)
        {
            // Awaiting the Task form means its own catch handles errors, so no exception escapes
            // this async void method.
            await this.DropFromTeamAssetHandlerAsync(e.FilePath, e.Hash, e.Identifier);
        }

        /// <summary>
        /// Only the download-and-replace phase runs here; the placeholder is expected to exist
        /// already under assetIdentifier.
        /// </summary>
        public async Task DropFromTeamAssetHandlerAsync(string assetFilePath, string assetHash, string assetIdentifier)
        {
            try
            {
                await this.DownloadAssetForPlaceholderAsync(assetFilePath, assetHash, assetIdentifier);
            }
            catch (Exception exception)
            {
                // Only the message is logged here, unlike the add path, which logs the whole
                // exception.
                this._errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Could not drop asset Id:" + assetIdentifier + ", Error: " + exception.Message));
                this._timelineGate.FindAndRemoveMedia(assetIdentifier);
            }
        }
    }
}
