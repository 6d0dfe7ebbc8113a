/*
 * Recognises download links in the app's custom protocol scheme and passes them to the download
 * manager. IsCompatibleProtocol checks the scheme and then asks the manager whether the link is a
 * download link. CanExecuteProtocol puts the editor state check in front of those same two checks.
 * ExecuteProtocolAction starts the download through the dispatcher service.
 */
using NeverTranslateNS;
using System;
using InteropDependencies;
using WPFSharedFiles.Services;
using Downloads;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
	public class DownloadProtocolHandler : IProtocolHandler
	{
		private readonly IDownloadManager _downloadManager;
		private readonly IDispatcherService _dispatcherService;
		private readonly IEditorState _editorState;

		public DownloadProtocolHandler(IDownloadManager downloadManager, IDispatcherService dispatcherService, IEditorState editorState)
		{
			_downloadManager = downloadManager ?? throw new ArgumentNullException(nameof(downloadManager));
			_dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
			_editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
		}

		public void ExecuteProtocolAction(string protocolString)
		{
			// The download manager call is wrapped in the dispatcher service; the task returned by
			// DownloadAsync is not awaited by this method.
			_dispatcherService.Invoke(() => _downloadManager.DownloadAsync(protocolString));
		}

		public bool IsCompatibleProtocol(string protocolString)
		{
			return ProtocolParser.IsProtocolForScheme(protocolString, DownloadProtocolParameters.ProtocolScheme) &&
				_downloadManager.IsDownloadProtocol(protocolString);
		}

		public bool CanExecuteProtocol(string protocolString)
		{
			// The editor check comes first, so when the editor cannot run commands the protocol
			// string is not parsed at all.
			return _editorState.CanEditorExecuteCommand() &&
				ProtocolParser.IsProtocolForScheme(protocolString, DownloadProtocolParameters.ProtocolScheme) &&
				_downloadManager.IsDownloadProtocol(protocolString);
		}
	}

	public static class DownloadProtocolParameters
	{
		/// <summary>
		/// Scheme name that links must use for this handler to accept them.
		/// </summary>
		public static string ProtocolScheme => NeverTranslateClass.NeverTranslate("obsadexcamtasia");
	}
}
