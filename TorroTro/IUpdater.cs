using System;
using System.Threading.Tasks;

namespace TorroTro
{
    /// <summary>
    /// The updater library's client of the update server: checks for a newer version, downloads it
    /// with progress (completion and failure come as events) and installs a downloaded update.
    /// </summary>
    public interface IUpdater
    {
        Uri ServerUri { get; set; }

        event EventHandler<DownloadCompletedArgs> DownloadCompleted;

        event EventHandler<DownloadErrorArgs> DownloadError;

        Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo productInfo);

        void StartDownload(DownloadOptions downloadOptions, UpdateResponse updateResponse, IProgress<int> progress);

        /// <summary>
        /// Throws UnableToInstallUpdateException when the update cannot be started.
        /// </summary>
        void InstallUpdate(DownloadResult downloadResult);
    }
}
