/*
 * Bridge initiator that starts over by publishing LaunchCamtasiaHomeEvent through the injected
 * Prism event aggregator. Cleanup is empty, so the media file is left in place. Load failures show
 * the unsupported-file-type dialog. The constructor rejects a null for either dependency.
 */
using Prism.Events;
using System;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.Bridge
{
	public class HomeBridgeInitiator : IBridgeInitiator

	{
		private readonly IEventAggregator _eventAggregator;
		private readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;

		public HomeBridgeInitiator(IEventAggregator eventAggregator, IBridgeDialogDisplayer bridgeDialogDisplayer)
		{
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
			_bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
		}

		public void StartOver()
		{
			_eventAggregator.GetEvent<LaunchCamtasiaHomeEvent>().Publish();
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
