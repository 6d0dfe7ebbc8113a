/*
 * Downloads one asset file into a folder for that download and reports its progress. DownloadAsync
 * builds a unique folder named after the download id and a unique, length-capped file path. It
 * then reports InProgress, attaches handlers to the web client and starts the transfer. Progress
 * events report Downloading with byte counts. The completion handler reports Canceled, Error or
 * Success, raises DownloadFinished and detaches both handlers. _downloadStatus, set along the way,
 * backs IsDownloading.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using NeverTranslateNS;
using Downloads;
using SystemInterface;
using SystemInterface.IO;
using WPFSharedFiles;

namespace WPFCommonFiles.DownloadAssets
{
	public class AssetStoreDownloader : IDownloader
	{
		/// <summary>
		/// The file name without its extension is cut to this many characters; the extension is
		/// kept whole.
		/// </summary>
		private const int _downloadFileNameMaxLength = 100;
		
		private readonly IUniqueNameCreator _uniqueNameCreator;
		private readonly IWebClientWrapper _webClientWrapper;
		private readonly IDirectory _directory;
		private readonly string _downloadUrl;

		private IProgress<DownloadProgress> _progress;
		private Guid _downloadId;
		private string _downloadDirectory;
		private string _localDownloadPath;
		private DownloadStatus _downloadStatus;

		public event EventHandler<DownloadFinishedEventArgs> DownloadFinished;

		public AssetStoreDownloader(IProgress<DownloadProgress> progress, Guid downloadId, string downloadDirectory,
			IUniqueNameCreator uniqueNameCreator, IWebClientWrapper webClientWrapper, string downloadUrl, IDirectory directory)
		{
			_progress = progress ?? throw new ArgumentNullException(nameof(progress));
			_directory = directory ?? throw new ArgumentNullException(nameof(directory));

			if (downloadId == Guid.Empty)
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate("downloadId cannot be empty GUID"), nameof(downloadId));
			}

			if (string.IsNullOrEmpty(downloadDirectory))
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate("downloadDirectory cannot be empty or null"), nameof(downloadDirectory));
			}

			if (string.IsNullOrEmpty(downloadUrl))
			{
				throw new ArgumentException(NeverTranslateClass.NeverTranslate("downloadUrl cannot be empty or null"), nameof(downloadUrl));
			}

			_downloadId = downloadId;
			_downloadDirectory = downloadDirectory;
			_uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
			_webClientWrapper = webClientWrapper ?? throw new ArgumentNullException(nameof(webClientWrapper));
			_downloadUrl = downloadUrl;			
		}

		/// <summary>
		/// Only requests cancellation; the status and the Canceled report are updated in the
		/// completion handler when its event args say Cancelled.
		/// </summary>
		public void CancelDownload()
		{
			_webClientWrapper.CancelAsync();
		}

		public async Task DownloadAsync()
		{
			SetupAssetDownloadDirectory();

			// Status is set before the transfer starts, so IsDownloading returns true as soon as
			// this method runs.
			_downloadStatus = DownloadStatus.InProgress;
			// This first report carries only the file name, while the later reports carry the full
			// local path.
			_progress?.Report(new DownloadProgress(DownloadStatus.InProgress, _downloadId, Path.GetFileName(_localDownloadPath)));
			// Handlers are attached before the transfer starts, so progress and completion events
			// raised by the wrapper during the transfer reach them.
			_webClientWrapper.DownloadFileCompleted += _webClient_DownloadFileCompleted;
			_webClientWrapper.DownloadProgressChanged += _webClient_DownloadProgressChanged;
			await _webClientWrapper.DownloadAsync(_downloadUrl, _localDownloadPath);
		}

		private void SetupAssetDownloadDirectory()
		{
			var filename = FilenameFromUrlRetriever.GetFilenameFromUrl(_downloadUrl);

			// For example, a download directory "C:\Temp\Store" gives "C:\Temp\Store\<download
			// id>", which the name creator may alter so it is unique.
			var downloadDirectoryWithGuid = _uniqueNameCreator.GetUniqueDirectory(Path.Combine(_downloadDirectory, _downloadId.ToString()), null);
			_directory.CreateDirectory(downloadDirectoryWithGuid);

			var filenameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
			// For example, a 130-character name plus ".zip" becomes its first 100 characters
			// followed by ".zip".
			if (filenameWithoutExtension.Length > _downloadFileNameMaxLength)
			{
				filename = $"{filenameWithoutExtension.Substring(0, _downloadFileNameMaxLength)}{Path.GetExtension(filename)}";
			}

			_localDownloadPath = _uniqueNameCreator.GetUniqueFileName(
				Path.Combine(downloadDirectoryWithGuid, filename));
		}

		/// <summary>
		/// Cancelled is checked before Error, so a cancelled transfer reports Canceled even if an
		/// error is also set; the status is final before DownloadFinished is raised, so its
		/// listeners see IsDownloading return false.
		/// </summary>
		private void _webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs asyncCompletedEventArgs)
		{
			if (asyncCompletedEventArgs.Cancelled)
			{
				_progress.Report(new DownloadProgress(DownloadStatus.Canceled, _downloadId, _localDownloadPath));
				_downloadStatus = DownloadStatus.Canceled;
			}
			else if (asyncCompletedEventArgs.Error != null)
			{
				_progress.Report(new DownloadProgress(DownloadStatus.Error, _downloadId, _localDownloadPath));
				_downloadStatus = DownloadStatus.Error;
			}
			else
			{
				_progress.Report(new DownloadProgress(DownloadStatus.Success, _downloadId, _localDownloadPath));
				_downloadStatus = DownloadStatus.Success;
			}

			DownloadFinished?.Invoke(this, new DownloadFinishedEventArgs(ref _downloadId));
			_webClientWrapper.DownloadFileCompleted -= _webClient_DownloadFileCompleted;
			_webClientWrapper.DownloadProgressChanged -= _webClient_DownloadProgressChanged;
		}

		/// <summary>
		/// The first progress event moves InProgress to InProgressWithUnknownFileSize; both keep
		/// IsDownloading true. Null event args give null byte counts.
		/// </summary>
		private void _webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs downloadProgressChangedEventArgs)
		{
			if (_downloadStatus == DownloadStatus.InProgress)
			{
				_downloadStatus = DownloadStatus.InProgressWithUnknownFileSize;
			}

			_progress.Report(new DownloadProgress(DownloadStatus.Downloading, _downloadId, _localDownloadPath, downloadProgressChangedEventArgs?.BytesReceived, downloadProgressChangedEventArgs?.TotalBytesToReceive));
		}

		/// <summary>
		/// Reports an error with the message in place of the file path, without changing
		/// _downloadStatus.
		/// </summary>
		public void ReportFailure(string message)
		{
			_progress.Report(new DownloadProgress(DownloadStatus.Error, _downloadId, message));
		}

		public bool IsDownloading()
		{
			return _downloadStatus == DownloadStatus.InProgress || _downloadStatus == DownloadStatus.InProgressWithUnknownFileSize;
		}
	}
}
