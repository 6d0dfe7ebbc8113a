/*
 * A FileStream that reports the byte count of each read to one progress sink and the requested
 * count of each write to another; either sink may be null.
 */
using System;
using System.IO;
namespace SharedManagedTypes.Zip
{
    public class ProgressFileStream : FileStream
    {
        private readonly IProgress<int> _readProgress;
        private readonly IProgress<int> _writeProgress;
        public ProgressFileStream(string path, FileMode mode, FileAccess access, FileShare share, IProgress<int> readProgress, IProgress<int> writeProgress)
            : base(path, mode, access, share)
        {
            _readProgress = readProgress;
            _writeProgress = writeProgress;
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesRead = base.Read(buffer, offset, count);
            // The count is reported as returned, including zero at end of file.
            _readProgress?.Report(bytesRead);
            return bytesRead;
        }
        public override void CopyTo(Stream destination, int bufferSize)
        {
            // FileStream's own copy reads past the Read above, so the blocks are read through it.
            byte[] buffer = new byte[bufferSize];
            int bytesRead;
            // Each block goes through the overridden Read, so copying reports progress block by
            // block; e.g. an 81920-byte buffer over a 100000-byte file reports 81920, 18080 and 0.
            while ((bytesRead = Read(buffer, 0, bufferSize)) != 0)
            {
                destination.Write(buffer, 0, bytesRead);
            }
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
            _writeProgress?.Report(count);
        }
    }
}
