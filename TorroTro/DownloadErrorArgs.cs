/*
 * Carries the message of a failed download to the updater's DownloadError handlers.
 */
using System;

namespace TorroTro
{
    public class DownloadErrorArgs : EventArgs
    {
        public DownloadErrorArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
