/*
 * Carries the download set that the downloader's DownloadingStarted and DownloadingFinished events
 * report on.
 */
using Zoom.DataTypes;

namespace Zoom.EventArgs
{
    public class DownloadInformationEventArgs : System.EventArgs
    {
        public DownloadInformationEventArgs(DownloadInformationSet downloadInformationSet)
        {
            DownloadInformationSet = downloadInformationSet;
        }

        public DownloadInformationSet DownloadInformationSet { get; }
    }
}
