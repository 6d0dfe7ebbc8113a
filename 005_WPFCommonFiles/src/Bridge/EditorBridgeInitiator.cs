/*
 * Bridge initiator whose StartOver and Cleanup do nothing. Its one behaviour is showing the
 * unsupported-file-type dialog for a media path that failed to load.
 */
using System;

namespace WPFCommonFiles.Bridge
{
	public class EditorBridgeInitiator : IBridgeInitiator
	{
		private readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;

		public EditorBridgeInitiator(IBridgeDialogDisplayer bridgeDialogDisplayer)
		{
			_bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
		}

		public void StartOver()
		{

		}

		public void Cleanup(string mediaFilePath)
		{
		}

		public void HandleFailureLoadingMedia(string mediaFilePath)
		{
			_bridgeDialogDisplayer.DisplayUnsupportedFileTypeDialog(mediaFilePath);
		}
	}
}
