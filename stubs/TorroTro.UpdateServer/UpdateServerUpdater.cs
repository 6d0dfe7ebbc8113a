// Stand-in for the updater library's client of the update server (a server, not rebuilt). A check
// answers "no update" (a response without a version) unless a test sets Response; downloads fail
// and installs are refused, since there is no server to download an update from.
using System;
using System.Threading.Tasks;

namespace TorroTro
{
    public class UpdateServerUpdater : IUpdater
    {
        public Uri ServerUri { get; set; }

        /// <summary>
        /// What the next checks answer; set only by a test.
        /// </summary>
        public UpdateResponse Response { get; set; } = new UpdateResponse();

        public event EventHandler<DownloadCompletedArgs> DownloadCompleted;

        public event EventHandler<DownloadErrorArgs> DownloadError;

        public Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo productInfo)
        {
            if (productInfo == null)
            {
                throw new ArgumentNullException(nameof(productInfo));
            }

            return Task.FromResult(Response);
        }

        public void StartDownload(DownloadOptions downloadOptions, UpdateResponse updateResponse, IProgress<int> progress)
        {
            DownloadError?.Invoke(this, new DownloadErrorArgs("No update server to download from: " + ServerUri));
        }

        public void InstallUpdate(DownloadResult downloadResult)
        {
            throw new UnableToInstallUpdateException("No update was downloaded from an update server.");
        }
    }
}
