using Zoom.DataTypes;
using Zoom.Import;
using Zoom.ViewModel;

namespace Zoom.Factories
{
    /// <summary>
    /// Creates the view model shown for a download set that the downloader started.
    /// </summary>
    public class DownloadsFactory
    {
        private readonly IDownloader _downloader;

        public DownloadsFactory(IDownloader downloader)
        {
            _downloader = downloader;
        }

        public DownloadViewModel CreateDownloadViewModel(DownloadInformationSet downloadInformationSet)
        {
            return new DownloadViewModel(downloadInformationSet)
            {
                DisplayText = downloadInformationSet.DisplayText
            };
        }
    }
}
