/*
 * Event data carrying only the id of a download that finished.
 */
using System;

namespace Downloads;

public class DownloadFinishedEventArgs(in Guid downloadId) : EventArgs
{
    public Guid DownloadId { get; } = downloadId;
}
