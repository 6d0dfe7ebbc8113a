/*
 * A progress snapshot: the bytes written so far and the expected total, which is -1 when unknown.
 */
using System;

namespace Downloads;

public class DownloadProgressEventArgs(long bytesReceived, long totalBytesToReceive) : EventArgs
{
    public long BytesReceived { get; } = bytesReceived;
    public long TotalBytesToReceive { get; } = totalBytesToReceive;
}
