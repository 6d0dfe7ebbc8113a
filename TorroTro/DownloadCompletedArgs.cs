/*
 * Carries the downloaded update to handlers of the updater's download-completed event.
 */
using System;

namespace TorroTro
{
    public class DownloadCompletedArgs : EventArgs
    {
        public DownloadCompletedArgs(DownloadResult downloadResult)
        {
            DownloadResult = downloadResult;
        }

        public DownloadResult DownloadResult { get; }
    }
}
