/*
 * Wraps one AssetData record for display. Most properties read straight through to it, while
 * ThumbnailUri is a settable, change-notifying property filled by InitializeThumbnailAsync.
 * AssetType classifies the asset from its file formats, and PreviewAssetCommand tracks a preview
 * event and opens the streaming preview window with the preview URI, name and that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Commands;
using WPFCommonFiles.AssetService.Data;
using System.Windows.Input;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Preview;

namespace WPFCommonFiles.AssetService
{
    public class AssetViewModel : BaseAssetViewModel
    {
        private readonly AssetData _assetData;
        private readonly IStreamingPreviewWindowManager _streamingPreviewWindowManager;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private Uri _thumbnailUri;

        public string Name => _assetData.Name;
        public string Category => _assetData.Category;
        public string Id => _assetData.Id;
        public Uri PreviewUri => _assetData.PreviewUri;

        public Uri ThumbnailUri
        {
            get => _thumbnailUri;
            set => SetProperty(ref _thumbnailUri, value);
        }

        public IEnumerable<FileInfo> FileInfos => _assetData.FileInfos;
        public long DurationInSeconds => _assetData.DurationInSeconds;
        public bool IsPaidAsset => _assetData.IsPaidAsset;

        /// <summary>
        /// The first matching kind wins in the order audio, image, video, e.g. an asset with both
        /// MP3 and HDMP4 files reports Audio; when nothing matches, the result is Undefined.
        /// </summary>
        public InteropDependencies.AssetLibrary.AssetType AssetType
        {
            get
            {
                // Format comparisons are exact and case-sensitive, so a format of mp3 does not
                // match.
                bool IsAudio(FileInfo fi) => fi.Format is "WAV" or "MP3";
                // This pattern matches either format on its own.
                bool IsImage(FileInfo fi) => fi.Format is "JPG" or "JPEG";
                bool IsVideo(FileInfo fi) => fi.Format is "HDMP4" or "HDMOV" or "SDMOV" or "4KMOV";

                var isAudio = FileInfos.Any(IsAudio);
                var isImage = FileInfos.Any(IsImage);
                var isVideo = FileInfos.Any(IsVideo);

                if (isAudio)
                    return InteropDependencies.AssetLibrary.AssetType.Audio;
                if (isImage)
                    return InteropDependencies.AssetLibrary.AssetType.Images;
                if (isVideo)
                    return InteropDependencies.AssetLibrary.AssetType.Video;
                else
                    return InteropDependencies.AssetLibrary.AssetType.Undefined;
            }

        }


        public async Task InitializeThumbnailAsync(IAssetMediaThumbnailRetriever assetMediaThumbnailRetriever)
        {
            // A thumbnail URI ending in .mp4 (case-sensitive) is sent to the retriever to obtain
            // an image URI; any other URI is used directly.
            if (!_assetData.ThumbnailUri.ToString().EndsWith(NeverTranslateNS.NeverTranslateClass.NeverTranslate(".mp4")))
                ThumbnailUri = _assetData.ThumbnailUri;

            else
                ThumbnailUri = await assetMediaThumbnailRetriever.RetrieveThumbnailAsync(_assetData.ThumbnailUri);
            
            // Raised explicitly because SetProperty skips notification when the new value equals
            // the current one.
            RaisePropertyChanged(NeverTranslateNS.NeverTranslateClass.NeverTranslate("ThumbnailUri"));
        }

        public AssetViewModel(
            AssetData assetData,
            IStreamingPreviewWindowManager streamingPreviewWindowManager,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker)
        {
            _assetData = assetData ?? throw new ArgumentNullException(nameof(assetData));
            _streamingPreviewWindowManager = streamingPreviewWindowManager ?? throw new ArgumentNullException(nameof(streamingPreviewWindowManager));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
        }

        private ICommand _previewAssetCommand;

        /// <summary>
        /// Created on first access and reused afterward.
        /// </summary>
        public ICommand PreviewAssetCommand => _previewAssetCommand ??= new DelegateCommand(PreviewAsset);

        private void PreviewAsset()
        {
            _assetServiceAnalyticsEventTracker.PreviewAsset();
            _streamingPreviewWindowManager.ShowStreamingPreviewWindow(PreviewUri, Name, AssetType);
        }
    }
}
