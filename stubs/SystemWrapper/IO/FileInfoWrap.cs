// Stands in for SystemWrapper.IO.FileInfoWrap of the SystemWrapper package (assembly SystemWrapper).
using System;
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Wraps a System.IO.FileInfo.
    /// </summary>
    public class FileInfoWrap : IFileInfo
    {
        private readonly FileInfo _fileInfo;

        public FileInfoWrap(string fileName)
            : this(new FileInfo(fileName))
        {
        }

        public FileInfoWrap(FileInfo fileInfo)
        {
            _fileInfo = fileInfo;
        }

        public FileAttributes Attributes
        {
            get => _fileInfo.Attributes;
            set => _fileInfo.Attributes = value;
        }

        public string FullName => _fileInfo.FullName;

        public DateTime LastWriteTime => _fileInfo.LastWriteTime;

        public long Length => _fileInfo.Length;

        public string Name => _fileInfo.Name;
    }
}
