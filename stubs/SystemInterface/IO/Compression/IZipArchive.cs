// Stands in for SystemInterface.IO.Compression.IZipArchive of the SystemWrapper package (assembly SystemInterface).
using System;
using System.Collections.ObjectModel;

namespace SystemInterface.IO.Compression
{
    /// <summary>
    /// An open zip archive, as System.IO.Compression.ZipArchive.
    /// </summary>
    public interface IZipArchive : IDisposable
    {
        ReadOnlyCollection<IZipArchiveEntry> Entries { get; }

        IZipArchiveEntry CreateEntry(string entryName);
    }
}
