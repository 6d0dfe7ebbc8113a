// Stands in for SystemWrapper.IO.Compression.ZipArchiveEntryWrap of the SystemWrapper package (assembly SystemWrapper).
using System;
using System.IO.Compression;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using SystemWrapper.IO;

namespace SystemWrapper.IO.Compression
{
    /// <summary>
    /// Wraps a System.IO.Compression.ZipArchiveEntry.
    /// </summary>
    public class ZipArchiveEntryWrap : IZipArchiveEntry
    {
        public ZipArchiveEntryWrap(ZipArchiveEntry zipArchiveEntry)
        {
            Instance = zipArchiveEntry;
        }

        public string FullName => Instance.FullName;

        public ZipArchiveEntry Instance { get; }

        public DateTimeOffset LastWriteTime
        {
            get => Instance.LastWriteTime;
            set => Instance.LastWriteTime = value;
        }

        public IStream Open()
        {
            return new StreamWrap(Instance.Open());
        }
    }
}
