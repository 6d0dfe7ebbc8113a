// Stands in for SystemInterface.IO.Compression.IZipArchiveEntry of the SystemWrapper package (assembly SystemInterface).
using System;
using System.IO.Compression;
using SystemInterface.IO;

namespace SystemInterface.IO.Compression
{
    /// <summary>
    /// One entry of a zip archive. Instance gives the System.IO.Compression.ZipArchiveEntry itself.
    /// </summary>
    public interface IZipArchiveEntry
    {
        string FullName { get; }

        ZipArchiveEntry Instance { get; }

        DateTimeOffset LastWriteTime { get; set; }

        IStream Open();
    }
}
