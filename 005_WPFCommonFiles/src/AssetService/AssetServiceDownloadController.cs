/*
 * Downloads asset-service files for placeholders already on the timeline and reports when they
 * finish. A download first resolves a URL through the downloader factory. It then records the
 * asset's details in _startedDownloads under a new Guid before the downloader runs. The mediator's
 * finished event is matched back to that entry by Guid, re-raised as AssetDownloadFinished with
 * the stored data, reported to the mediator as completed, and the entry is removed. When there is
 * no URL or the download fails, the placeholder is removed from the timeline instead.
 */
using Downloads;
using InteropDependencies.AssetLibrary;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;
using AssetType = InteropDependencies.AssetLibrary.AssetType;

namespace WPFCommonFiles.AssetService;

public class AssetServiceDownloadController : IAssetServiceDownloadController
{
    public event EventHandler<AssetDownloadFinishedEventArgs>? AssetDownloadFinished;
    /// <summary>
    /// Downloads in flight, keyed by request Guid. An entry is removed when its download finishes
    /// or fails.
    /// </summary>
    private Dictionary<Guid, AssetDownloadData> _startedDownloads = [];
    
    private readonly IAssetServiceDownloaderFactory _assetServiceDownloaderFactory;
    private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
    private readonly IGuidGenerator _guidGenerator;
    private readonly IEditorConfig _editorConfig;
    private readonly WPFCommonFiles.Interfaces.ITimeline _timelineGate;
    private readonly IErrorLogger _errorLogger;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;

    public AssetServiceDownloadController(IAssetServiceDownloaderFactory assetServiceDownloaderFactory,
        IAssetServiceDownloadMediator assetServiceDownloadMediator,
        IGuidGenerator guidGenerator,
        IEditorConfig editorConfig,
        WPFCommonFiles.Interfaces.ITimeline timelineGate,
        IErrorLogger errorLogger,
        IReusableDialogWrapper reusableDialogWrapper)
    {
        _assetServiceDownloaderFactory = assetServiceDownloaderFactory ?? throw new ArgumentNullException(nameof(assetServiceDownloaderFactory));
        _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
        _guidGenerator = guidGenerator ?? throw new ArgumentNullException(nameof(guidGenerator));
        _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
        _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));

        _assetServiceDownloadMediator.AssetDownloadFinished += OnAssetDownloadFinished;
    }

    /// <summary>
    /// Notifications whose Guid is not in the map are ignored.
    /// </summary>
    private void OnAssetDownloadFinished(object? sender, AssetStoreDownloadBaseEventArgs e)
    {
        if (_startedDownloads.ContainsKey(e.Guid))
        {
            AssetDownloadData downloadData = _startedDownloads[e.Guid];
            AssetDownloadFinished?.Invoke(this, new AssetDownloadFinishedEventArgs(downloadData));
            _assetServiceDownloadMediator.ImportFinished(e.Guid, DownloadStatus.Completed, downloadData.AssetName);
            _startedDownloads.Remove(e.Guid);
        }
    }

    /// <summary>
    /// Picks which file variant to download. Images take the widest supported file, videos the
    /// first supported 1920x1080 file, and audio the first supported WAV. If no rule matches, it
    /// falls back to the first supported file, then to the first file of any kind. Example: a video
    /// with supported 1280x720 and 1920x1080 files gets the 1080 one, and with only 1280x720 it
    /// gets that. No file infos at all gives an empty FileInfo.
    /// </summary>
    public static WPFCommonFiles.AssetService.Data.FileInfo GetDownloadFileInfoForAsset(AssetViewModel assetVM)
    {
        if (!assetVM.FileInfos.Any())
        {
            return new();
        }

        WPFCommonFiles.AssetService.Data.FileInfo? downloadFileInfo = null;

        IEnumerable<WPFCommonFiles.AssetService.Data.FileInfo> camtasiaSupportedInfo =
            assetVM.FileInfos.Where(fi => fi.IsCamtasiaSupported);

        if (assetVM.AssetType == AssetType.Image)
        {
            downloadFileInfo = camtasiaSupportedInfo
                .OrderByDescending(fi => fi.WidthInPixels)
                .FirstOrDefault();
        }
        else if (assetVM.AssetType == AssetType.Video)
        {
            downloadFileInfo = camtasiaSupportedInfo
                .FirstOrDefault(fi => fi.WidthInPixels == 1920 && fi.HeightInPixels == 1080);
        }
        else if (assetVM.AssetType == AssetType.Audio)
        {
            downloadFileInfo = camtasiaSupportedInfo
                .FirstOrDefault(fi => fi.Format == "WAV");
        }

        downloadFileInfo ??= camtasiaSupportedInfo.FirstOrDefault();

        downloadFileInfo ??= assetVM.FileInfos.First();

        return downloadFileInfo;
    }

    public async Task DownloadAssetForPlaceholderAsync(string assetName, AssetViewModel assetVM)
    {
        // Uses the first link of the chosen file, or an empty string when there is none. It passes
        // the view model's id, category and paid flag on.
        string? assetServiceDownloadPath = GetDownloadFileInfoForAsset(assetVM).Links.FirstOrDefault()?.Url ?? string.Empty;
        await DownloadAssetForPlaceholderAsync(assetVM.Id,
                                               assetServiceDownloadPath,
                                               assetVM.Category,
                                               assetName, 
                                               assetVM.IsPaidAsset);
    }

    /// <summary>
    /// A null URL shows an error, logs the asset id and name, and removes the placeholder media
    /// identified by metaDataIdentifier. In that case no entry is recorded.
    /// </summary>
    public async Task DownloadAssetForPlaceholderAsync(string metaDataIdentifier, string assetServiceDownloadPath, string assetCategoryID, string assetName, bool isPaidAsset)
    {
        Uri? url = await _assetServiceDownloaderFactory.GetUrlFromDownloadPathAsync(assetServiceDownloadPath);
        if (url == null)
        {
            _reusableDialogWrapper.ShowModal(Resources.IDS_AssetService_Download_Failed_To_Start, MessageBoxContentImage.Error);
            _errorLogger.LogError($"Could not retrieve download URL for Asset (Id:{metaDataIdentifier}, Name:{assetName})");
            _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
            return;
        }

        // The target folder comes from editor config. The request is tagged with a fresh Guid and
        // the tool panel as its source.
        string downloadFolderPath = _editorConfig.GeneralConfig.AssetDownloadPath;
        AssetDownloadRequestData assetDownloadRequest = new
        (
            _guidGenerator.GetNewGuid(),
            url,
            downloadFolderPath,
            assetName,
            DownloadSource.ToolPanel
        );
        IDownloader assetServiceDownloader = _assetServiceDownloaderFactory.CreateDownloader(assetDownloadRequest);
        // The file location is set up before the entry is stored, so DownloadedFilePath is known
        // when the finished event arrives.
        string downloadedFilePath = await assetServiceDownloader.InitializeDownloadFileLocationAsync();
        // Stored before DownloadAsync, so a finished notification raised during the download can
        // find it.
        _startedDownloads[assetDownloadRequest.Id] = new AssetDownloadData()
        {
            DownloadedFilePath = downloadedFilePath,
            MetaDataIdentifier = metaDataIdentifier,
            AssetCategoryID = assetCategoryID,
            AssetName = assetName,
            IsPaidAsset = isPaidAsset
        };
        // A failed download is logged; its entry is removed from _startedDownloads and the
        // placeholder is removed from the timeline.
        if(await assetServiceDownloader.DownloadAsync() == DownloadStatus.Failed)
        {
            _errorLogger.LogError($"Download failed for Asset (Id:{metaDataIdentifier}, Name:{assetName})");
            _startedDownloads.Remove(assetDownloadRequest.Id);
            _timelineGate.FindAndRemoveMedia(metaDataIdentifier);
        }
    }
}
