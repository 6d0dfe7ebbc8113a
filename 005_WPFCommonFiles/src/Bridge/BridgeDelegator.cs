/*
 * Hands a media file over for editing. It imports the file through the media importer, tagged as a
 * backstage menu-item import, and then publishes the path on BridgeAddToEmptyTimelineEvent.
 */
using Prism.Events;
using WPFCommonFiles.MediaBin;

namespace WPFCommonFiles.Bridge
{
    public class BridgeDelegator : IBridgeDelegator
    {
        private readonly IMediaImporter _mediaImporter;
        private readonly IEventAggregator _eventAggregator;

        public BridgeDelegator(IMediaImporter mediaImporter, IEventAggregator eventAggregator)
        {
            _mediaImporter = mediaImporter ?? throw new ArgumentNullException(nameof(mediaImporter));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public void EditInCamtasia(string mediaFilePath)
        {
            _mediaImporter.ImportFiles([mediaFilePath], InteropDependencies.Analytics.ImportOrigin.Backstage, InteropDependencies.Analytics.ImportSource.MenuItem);
            // Published only after the import call returns, so subscribers act on a file the
            // importer has already been given.
            _eventAggregator.GetEvent<BridgeAddToEmptyTimelineEvent>().Publish(mediaFilePath);
        }
    }
}
