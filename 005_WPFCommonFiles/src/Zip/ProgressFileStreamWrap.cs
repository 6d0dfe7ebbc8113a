/*
 * Opens an existing file read-only, allowing others to read, as a progress-reporting stream
 * wrapped in the IStream abstraction.
 */
using System;
using System.IO;
using SystemInterface.IO;
using SystemWrapper.IO;
namespace SharedManagedTypes.Zip
{
    public class ProgressFileStreamWrap : IProgressFileStream
    {
        public IStream OpenProgressFileStream(string path, IProgress<int> readProgress, IProgress<int> writeProgress)
        {
            return new StreamWrap(new ProgressFileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, readProgress, writeProgress));
        }
    }
}
