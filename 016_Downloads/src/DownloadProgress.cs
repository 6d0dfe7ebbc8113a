/*
 * Pairs a download status with any extra values reported alongside it.
 */
namespace Downloads;

public class DownloadProgress(DownloadStatus status, params object[] data)
{
    public DownloadStatus Status { get; } = status;

    public object[] Data { get; } = data;
}
