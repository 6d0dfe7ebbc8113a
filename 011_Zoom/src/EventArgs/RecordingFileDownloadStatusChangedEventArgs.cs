/*
 * Immutable event data that pairs one recording file's id with its download status. Both are set
 * once in the constructor and read-only afterwards.
 */
using Zoom.DataTypes;

namespace Zoom.EventArgs
{
    public class RecordingFileDownloadStatusChangedEventArgs : System.EventArgs
    {
        public RecordingFileDownloadStatusChangedEventArgs(string fileId, DownloadStatus downloadStatus)
        {
            FileId = fileId;
            DownloadStatus = downloadStatus;
        }

        public string FileId { get; }

        public DownloadStatus DownloadStatus { get; }
    }
}
