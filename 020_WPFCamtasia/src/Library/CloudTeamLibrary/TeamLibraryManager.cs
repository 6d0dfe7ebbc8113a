/*
 * Places selected team library assets on the timeline. For each asset it first adds a named
 * placeholder sized from the asset's duration and dimensions, then awaits the retriever's
 * download, and on success swaps the placeholder for the cached file. If no placeholder is created
 * it logs and stops. If the download reports false, or any later step throws, the placeholder is
 * found by the asset identifier and removed. That identifier is the key that links placeholder
 * creation, replacement and removal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using InteropDependencies;
using CreatedObjectIds = WPFCommonFiles.DataTypes.CreatedObjectIds;
using InteropDependencies.Registry;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using WPFCamtasia.ViewModel;
using InteropDependencies.MediaBin;

using SharedManagedTypes.Logging;
using WPFElementsRes;



namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// This class handles adding assets to the timeline.
    /// </summary>
    public class TeamLibraryManager : ITeamLibraryManager
    {
        // Controls the length of the text in placeholder assets
        private const int _assetNameCharLimit = 26;
        /// <summary>
        /// Performs the downloads; per its interface, a request for an asset already downloading
        /// awaits the existing download instead of starting another.
        /// </summary>
        private readonly ITeamLibraryRetriever _teamLibraryRetriever;
        private readonly ITeamLibraryFileManager _teamLibraryFileManager;
        private readonly ITimeline _timelineGate;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly IErrorLogger _errorLogger;
        public TeamLibraryManager(
            ITeamLibraryRetriever teamLibraryRetriever,
            ITeamLibraryFileManager teamLibraryFileManager,
            ITimeline timeline,
            IMediaBinGate mediaBinGate,
            IErrorLogger errorLogger)
        {
            _teamLibraryRetriever = teamLibraryRetriever ?? throw new ArgumentNullException(nameof(teamLibraryRetriever));
            _teamLibraryFileManager = teamLibraryFileManager ?? throw new ArgumentNullException(nameof(teamLibraryFileManager));
            _timelineGate = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Add selected assets in the Team Library tree to the timeline.
        /// </summary>
        /// <param name="teamAssets">The selected team assets.</param>
        public void AddAssetsToTimeline(IEnumerable<AssetViewModel> teamAssets)
        {
            foreach (AssetViewModel teamAsset in teamAssets)
            {
                // The returned task is not awaited, so the loop returns before any download
                // finishes and each asset's errors are handled inside its own call.
                AddAssetToTimelineAsync(teamAsset);
            }
        }

        private async Task AddAssetToTimelineAsync(AssetViewModel asset)
        {
            try
            {
                CreatedObjectIds ids = AddTeamAssetPlaceholder(asset);
                // An empty MediaIds collection means no placeholder exists, so there is nothing to
                // replace or remove later.
                if (!ids.MediaIds.Any())
                {
                    _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Could not create placeholder for asset (Id:{asset.AssetHash}, Name:{asset.ItemName})"));
                    return;
                }

                // A false result or an exception removes the placeholder from the timeline.
                if (await _teamLibraryRetriever.DownloadAssetsAsync(asset))
                {
                    // Failures here throw rather than return, so they reach the catch below, which
                    // removes the placeholder.
                    AddDownloadedAsset(asset);
                }
                else
                {
                    _timelineGate.FindAndRemoveMedia(asset.AssetIdentifier());
                }
            }
            catch (Exception exception)
            {
                _errorLogger.LogException(exception, nameof(AddAssetToTimelineAsync));
                // If for some reason any exception is thrown, 
                // ensure that we remove the placeholder from the timeline
                _timelineGate.FindAndRemoveMedia(asset.AssetIdentifier());
            }
        }

        private void AddDownloadedAsset(AssetViewModel asset)
        {
            string assetFilePath = _teamLibraryFileManager.GetAssetFilePath(asset);
            // The download reported success, but the file is checked again before use.
            if (!_teamLibraryFileManager.AssetExists(assetFilePath))
            {
                throw new FileNotFoundException(NeverTranslateClass.NeverTranslate($"Asset file does not exist (Id:{asset.AssetHash}, Name:{asset.ItemName})"), assetFilePath);
            }

            // Checked before the replace so that a file the media bin rejects is never swapped in;
            // the exception leads the catch to remove the placeholder.
            if (!_mediaBinGate.CanAddSourceToProject(assetFilePath))
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"The sources for asset (Id:{asset.AssetHash}, Name:{asset.ItemName}) could not be added to the media bin"));
            }

            // Finds the placeholder by the same identifier passed to AddPlaceholder and replaces
            // it with the downloaded file.
            _timelineGate.FindAndReplaceMediaWithFile(asset.AssetIdentifier(), assetFilePath);
        }

        private CreatedObjectIds AddTeamAssetPlaceholder(AssetViewModel assetVM)
        {
            string placeholderName = GetPlaceholderName(assetVM);
            // Divides ItemDuration by FrameRate, so an ItemDuration of 300 with a FrameRate of 30
            // gives a duration of 10.0.
            double duration = assetVM.ItemDuration / assetVM.FrameRate;
            Size size = new Size(assetVM.ItemDimensions.Item1, assetVM.ItemDimensions.Item2);
            return _timelineGate.AddPlaceholder(placeholderName, assetVM.AssetIdentifier(), duration, new Size(size.Width, size.Height));
        }

        private string GetPlaceholderName(AssetViewModel assetVM)
        {
            // A null name becomes empty, so the placeholder text still formats.
            string assetName = assetVM.ItemName ?? string.Empty;
            // Names over 26 characters keep only their first 26, and trailing spaces are then
            // trimmed, so a cut that ends in a space leaves 25 characters.
            if (assetName.Length > _assetNameCharLimit)
            {
                assetName = assetName.Substring(0, _assetNameCharLimit).Trim();
            }

            // The shortened name is inserted into the localized placeholder name format.
            return string.Format(WPFElementsRes.Properties.Resources.IDS_AssetService_PlaceholderName, assetName);
        }
    }
}
