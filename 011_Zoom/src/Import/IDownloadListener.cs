/*
 * Callbacks for a download: a set's start, and its finish with a cancelled flag; each file's start
 * with its index and the set's size; per-file percentage progress; and cancellation.
 */
using Zoom.DataTypes;

namespace Zoom.Import
{
    public interface IDownloadListener
    {
        void StartedDownloadSet(DownloadInformationSet downloadInformationSet);

        void FinishedDownloadSet(DownloadInformationSet downloadInformationSet, bool cancelled);

        void RecordingDownloadFileProgress(string fileId, int downloadPercentage);

        void StartedDownloadingFile(string fileNameNoPath, int downloadIndex, int totalDownloadsInSet);

        void DownloadCancelled();
    }
}
