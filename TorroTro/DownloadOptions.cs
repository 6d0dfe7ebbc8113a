using System;

namespace TorroTro
{
    /// <summary>
    /// Where a download of an update is written.
    /// </summary>
    public class DownloadOptions
    {
        public DownloadOptions(string downloadFolder)
        {
            DownloadFolder = downloadFolder ?? throw new ArgumentNullException(nameof(downloadFolder));
        }

        public string DownloadFolder { get; }
    }
}
