// Stands in for SystemWrapper.IO.Compression.ZipArchiveWrap of the SystemWrapper package (assembly SystemWrapper).
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using SystemInterface.IO.Compression;

namespace SystemWrapper.IO.Compression
{
    /// <summary>
    /// Wraps a System.IO.Compression.ZipArchive; disposing the wrap writes and closes the archive.
    /// </summary>
    public class ZipArchiveWrap : IZipArchive
    {
        private readonly ZipArchive _zipArchive;

        public ZipArchiveWrap(ZipArchive zipArchive)
        {
            _zipArchive = zipArchive;
        }

        public ReadOnlyCollection<IZipArchiveEntry> Entries =>
            _zipArchive.Entries.Select(e => (IZipArchiveEntry)new ZipArchiveEntryWrap(e)).ToList().AsReadOnly();

        public IZipArchiveEntry CreateEntry(string entryName)
        {
            return new ZipArchiveEntryWrap(_zipArchive.CreateEntry(entryName));
        }

        public void Dispose()
        {
            _zipArchive.Dispose();
        }
    }
}
