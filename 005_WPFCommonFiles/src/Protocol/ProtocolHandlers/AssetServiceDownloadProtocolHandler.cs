/*
 * Accepts a protocol string only when its URI scheme matches the shared scheme constant and the
 * downloader factory also recognizes it. On execution, work is handed to the dispatcher, where the
 * factory resolves a download URL, a downloader saves the asset into a temp directory created once
 * at construction, and an import analytics event is recorded. CanExecuteProtocol adds an
 * editor-state check in front of the compatibility test. A missing URL or a Failed download status
 * shows the same modal error dialog.
 */
using System;
using Downloads;
using InteropDependencies;
using NeverTranslateNS;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Storage;
using WPFSharedFiles.Services;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
	/// <summary>
	/// Handles an protocol string to perform an asset download from the Asset Service.
	/// </summary>
	public class AssetServiceDownloadProtocolHandler : IProtocolHandler
	{
		private readonly IAssetServiceDownloaderFactory _assetServiceDownloaderFactory;
		private readonly IDispatcherService _dispatcherService;
		private readonly IEditorState _editorState;
		private readonly IGuidGenerator _guidGenerator;
		private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		/// <summary>
		/// Every download started by this handler targets this one directory.
		/// </summary>
		private readonly string _tempAssetDownloadDirectory;

		public AssetServiceDownloadProtocolHandler(ITempDirectoryStorageManager tempDirectoryStorageManager,
			IAssetServiceDownloaderFactory assetServiceDownloaderFactory,
			IDispatcherService dispatcherService,
			IEditorState editorState,
			IGuidGenerator guidGenerator,
			IImportedAnalyticsEventTracker importedAnalyticsEventTracker,
			IReusableDialogWrapper reusableDialogWrapper)
		{
			_assetServiceDownloaderFactory = assetServiceDownloaderFactory ?? throw new ArgumentNullException(nameof(assetServiceDownloaderFactory));
			_dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
			_editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
			_guidGenerator = guidGenerator ?? throw new ArgumentNullException(nameof(guidGenerator));
			_importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));

			// Checked separately because the manager is not stored; it is only used to create the
			// download directory.
			if (tempDirectoryStorageManager == null)
				throw new ArgumentNullException(nameof(tempDirectoryStorageManager));

			_tempAssetDownloadDirectory = tempDirectoryStorageManager.CreateDirectory(NeverTranslateClass.NeverTranslate(@"CamtasiaStoreDownloads"), true);
		}

		public bool IsCompatibleProtocol(string protocolString)
		{
			// Both tests must pass. ProtocolParser compares schemes case-insensitively and returns
			// false for blank or malformed URIs instead of throwing.
			var uriIsFromAssetServiceConnector = _assetServiceDownloaderFactory.IsProtocolSchemeMatching(protocolString);
			return ProtocolParser.IsProtocolForScheme(protocolString, CamtasiaProtocolConstants.ProtocolScheme) && uriIsFromAssetServiceConnector;
		}

		public bool CanExecuteProtocol(string protocolString)
		{
			// && short-circuits, so the compatibility checks are skipped while the editor cannot
			// execute commands.
			return _editorState.CanEditorExecuteCommand() && IsCompatibleProtocol(protocolString);
		}

		public void ExecuteProtocolAction(string protocolString)
		{
			// The method returns void, so callers cannot await the download or see its status.
			_dispatcherService.Invoke(async () =>
			{
				var downloadUrl = await _assetServiceDownloaderFactory.GetUrlFromProtocolAsync(protocolString);
				// A null URL means the factory could not resolve the protocol, so the download and
				// the analytics event are both skipped.
				if (downloadUrl == null)
				{
					ShowErrorMessage();
					return;
				}

				// Each request gets a fresh GUID, and DownloadSource.Protocol tags where the
				// request came from.
				var requestData = new AssetDownloadRequestData(_guidGenerator.GetNewGuid(), downloadUrl, _tempAssetDownloadDirectory, string.Empty, DownloadSource.Protocol);
				var status = await _assetServiceDownloaderFactory.CreateDownloader(requestData).DownloadAsync();
				// Only Failed shows the dialog; any other status continues silently.
				if (status == DownloadStatus.Failed)
				{
					ShowErrorMessage();
				}
				
				// Reached for every status the download returns, including Failed; only the
				// null-URL path skips it.
				_importedAnalyticsEventTracker.ImportedAssetStoreItem();
			});
		}

		private void ShowErrorMessage()
		{
			_reusableDialogWrapper.ShowModal(Resources.IDS_AssetService_Download_Failed_To_Start, MessageBoxContentImage.Error);
		}
	}
}
