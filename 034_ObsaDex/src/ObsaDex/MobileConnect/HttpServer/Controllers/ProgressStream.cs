/*
 * Wraps the destination stream of an upload and, after each counted write, passes the fraction
 * completed to the Progress callback together with the output path and transfer id. The caller
 * must set TotalSize for that fraction to mean anything.
 */
namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    /// <summary>
    /// A simple stream wrapper that uses a call-back providing the progress.
    /// </summary>
    public class ProgressStream : DelegatingStream
    {
        public Action<string, float, string>? Progress;
        public long TotalSize { get; set; }

        private long _bytesWrittenSoFar;
        private readonly string _outputPath;
        private readonly string _transferId;

        /// <summary>
        /// Fraction of TotalSize written so far, e.g. 512 of 2048 bytes gives 0.25; with TotalSize
        /// zero, float division yields NaN or infinity rather than throwing.
        /// </summary>
        private float ProgressSoFar => (float)_bytesWrittenSoFar /
                                       (float)TotalSize;

        public ProgressStream(Stream innerStream, string outputPath, string transferId) : base(innerStream)
        {
            _outputPath = outputPath;
            _transferId = transferId;
        }

        public override void Flush()
        {
            _innerStream.Flush();
        }

        /// <summary>
        /// Synchronous writes pass through without adding to the count or invoking Progress; only
        /// WriteAsync and EndWrite advance it.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            _innerStream.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            _innerStream.WriteByte(value);
        }

        public override async Task WriteAsync(byte[] buffer,
            int offset,
            int count,
            CancellationToken cancellationToken)
        {
            await _innerStream.WriteAsync(buffer.AsMemory(offset, count), cancellationToken);
            _bytesWrittenSoFar += count;
            Progress?.Invoke(_outputPath, ProgressSoFar, _transferId);
        }

        public override IAsyncResult BeginWrite(byte[] buffer,
            int offset,
            int count,
            AsyncCallback callback,
            object state)
        {
            // count is handed over as the async state so EndWrite can read back how many bytes
            // this operation wrote.
            return _innerStream.BeginWrite(buffer, offset, count, callback, count);
        }

        public override void EndWrite(IAsyncResult asyncResult)
        {
            var bytesWritten = (int)asyncResult.AsyncState!;
            _bytesWrittenSoFar += bytesWritten;
            Progress?.Invoke(_outputPath, ProgressSoFar, _transferId);
            _innerStream.EndWrite(asyncResult);
        }

        public override void Close()
        {
            _innerStream.Close();
            base.Close();
        }
    }
}
