using System.Threading;
using System.Threading.Tasks;

namespace Zoom.ZoomAPI
{
    /// <summary>
    /// Downloads a recording file to disk and reports progress as it goes.
    /// </summary>
    public interface IDownloadAPI
    {
        /// <summary>
        /// Runs the GET call to download the given URL on the API to the filePath name. Progress callback takes the progress percentage from 0 to 100 as an argument.
        /// </summary>
        /// <param name="downloadURL"></param>
        /// <param name="downloadFilePath"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="progressCallback">Callback function to report the progress download. Download progress is given as int as argument in function callback. Returns true if the download can continue - or false if the download should be cancelled.</param>
        /// <returns>The given downloadFilePath, if successful.</returns>
        Task<string> DownloadRecordingAsync(string downloadURL, string downloadFilePath, CancellationToken cancellationToken, System.Func<int, bool> progressCallback);
    }
}
