/*
 * Turns an asset-import protocol link into a checked download URL and creates downloaders for such
 * URLs. GetUrlFromProtocol parses the link and joins its download path to a base address. The base
 * comes from the server environment config, or from the live store when the config has none. It
 * then asks the URL retriever for the real file URL using the token, and checks the required app
 * version and the file type. A failed check shows an error dialog and throws
 * InvalidProtocolException. GetNewDownloader wraps a URL in an AssetStoreDownloader that writes
 * into a temp folder created once in the constructor.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading.Tasks;
using NeverTranslateNS;
using Downloads;
using Downloads.Protocol;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Protocol;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using WPFCommonFiles.Storage;
using WPFSharedFiles;
using SystemWrapper.IO;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.EnvironmentTargeting;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.DownloadAssets
{
	public class AssetStoreDownloadLauncher : IDownloadLauncher
	{
		private readonly string _tempAssetDownloadDirectory;
		private readonly IDownloadUrlRetriever _downloadUrlRetriever;
		private readonly IUniqueNameCreator _uniqueNameCreator;
		private readonly AssetStoreDownloadFunction _progressFunc;
		private readonly IDownloadVersionValidator _downloadVersionValidator;
		private readonly WPFCommonFiles.Extensibility.Dialogs.IDialogDisplayer _dialogDisplayer;
		private readonly IDownloadTypeValidator _downloadTypeValidator;
		private readonly IServerEnvironmentManager _serverEnvironmentManager;

		public AssetStoreDownloadLauncher(ITempDirectoryStorageManager tempDirectoryStorageManager, IDownloadUrlRetriever downloadUrlRetriever,
			IUniqueNameCreator uniqueNameCreator, AssetStoreDownloadFunction progressFunc, WPFCommonFiles.Extensibility.Dialogs.IDialogDisplayer dialogDisplayer,
			IDownloadVersionValidator downloadVersionValidator, IDownloadTypeValidator downloadTypeValidator,
			IServerEnvironmentManager serverEnvironmentManager)
		{
			_downloadUrlRetriever = downloadUrlRetriever ?? throw new ArgumentNullException(nameof(downloadUrlRetriever));
			_uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
			_progressFunc = progressFunc ?? throw new ArgumentNullException(nameof(progressFunc));
			_dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
			_downloadVersionValidator = downloadVersionValidator ?? throw new ArgumentNullException(nameof(downloadVersionValidator));
			_downloadTypeValidator = downloadTypeValidator ?? throw new ArgumentNullException(nameof(downloadTypeValidator));
			_serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));

			if (tempDirectoryStorageManager == null)
			{
				throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
			}

			// Created once per launcher and shared by every downloader it makes; each downloader
			// then adds its own per-download subfolder inside it.
			_tempAssetDownloadDirectory = tempDirectoryStorageManager.CreateDirectory(NeverTranslateClass.NeverTranslate("CamtasiaStoreDownloads"), true);
		}

		public IDownloader GetNewDownloader(in Guid downloadId, string downloadUrl)
		{
			// Each downloader gets its own web client, with a 100 ms initial status timeout and a
			// one-minute limit for long downloads, and the progress reporter that _progressFunc
			// returns at the time of this call.
			var initialReportStatusTimeout = TimeSpan.FromMilliseconds(100);
			var longDownloadTimeoutLimit = TimeSpan.FromMinutes(1);

			return new AssetStoreDownloader(_progressFunc.Invoke(), downloadId, _tempAssetDownloadDirectory, 
				_uniqueNameCreator, new WebClientWrapper(initialReportStatusTimeout, longDownloadTimeoutLimit), downloadUrl, new DirectoryWrap());
		}

		public async Task<string> GetUrlFromProtocol(string protocol)
		{
			var protocolInformation = ProtocolParser.Parse(protocol);
			// The base and the downloadPath value are joined by plain concatenation with no
			// separator added, so the path value must fit the base as written; a link without
			// downloadPath yields null there, leaving just the base.
			var finalDownloadUrl = GetAssetStoreBaseLink() + protocolInformation[AssetDownloadParameters.DownloadPathKey];
			// The retriever resolves the store path and token into the actual file URL; the file
			// name used for validation and in messages comes from this resolved URL, not from the
			// protocol link, which is why validation runs only after this call.
			var downloadUrl = await _downloadUrlRetriever.GetDownloadUrl(finalDownloadUrl, protocolInformation[AssetDownloadParameters.TokenKey], "ObsaDex Camtasia 2023");
			var fileName = FilenameFromUrlRetriever.GetFilenameFromUrl(downloadUrl);

			if (!ValidateProtocol(protocolInformation, fileName))
			{
				throw new InvalidProtocolException(NeverTranslateClass.NeverTranslate($"Protocol {protocol} for {fileName} is invalid."));
			}

			return downloadUrl;
		}

		public bool IsProtocolSchemeMatching(string protocol)
		{
			return ProtocolParser.IsProtocolForPath(protocol, AssetDownloadParameters.DownloadProtocolPath);
		}

		/// <summary>
		/// A non-empty value from the config file for the current environment wins; an empty
		/// result, from a missing file or a missing entry, falls back to the live store address.
		/// </summary>
		private string GetAssetStoreBaseLink()
		{
			var assetStoreLinkFromFile = _serverEnvironmentManager.GetUrlForKey(AssetDownloadParameters.AssetStoreBaseUrlKey);
			if (!String.IsNullOrEmpty(assetStoreLinkFromFile))
			{
				return assetStoreLinkFromFile;
			}

			return AssetDownloadParameters.AssetStoreLive;
		}

		private bool ValidateProtocol(NameValueCollection protocolInformation, string fileName)
		{
			// Version is checked before type, and a failed version check returns at once, so the
			// user sees at most one error dialog; a missing or malformed assetVersion value makes
			// the Version constructor throw instead of returning false.
			if (!ValidateVersion(new Version(protocolInformation[AssetDownloadParameters.VersionKey]), fileName))
			{
				return false;
			}

			if (!ValidateType(fileName))
			{
				return false;
			}
			
			return true;
		}

		private bool ValidateVersion(Version assetRequiredVersion, string fileName)
		{
			var isVersionValid = _downloadVersionValidator.ValidateVersion(assetRequiredVersion);
			if (!isVersionValid)
			{
				_dialogDisplayer.DisplayMessageBox("ObsaDex Camtasia",
					String.Format(WPFElementsRes.Properties.Resources.IDS_Asset_Version_Incompatible, fileName, assetRequiredVersion.ToString(), "ObsaDex Camtasia"),
					MessageBoxContentImage.Error);
			}

			return isVersionValid;
		}

		/// <summary>
		/// Validation works on the extension with its leading dot, for example "clip.zip" gives
		/// ".zip"; a name with no extension passes an empty string.
		/// </summary>
		private bool ValidateType(string fileName)
		{
			var isTypeValid = _downloadTypeValidator.Validate(Path.GetExtension(fileName));
			if (!isTypeValid)
			{
				_dialogDisplayer.DisplayMessageBox("ObsaDex Camtasia",
					String.Format(WPFElementsRes.Properties.Resources.IDS_Asset_Version_Unsupported_Type, fileName, "ObsaDex Camtasia"),
					MessageBoxContentImage.Error);
			}

			return isTypeValid;
		}
	}
}
