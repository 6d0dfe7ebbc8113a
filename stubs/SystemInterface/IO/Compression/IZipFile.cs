// Stands in for SystemInterface.IO.Compression.IZipFile of the SystemWrapper package (assembly SystemInterface).
using System.IO.Compression;
using System.Text;

namespace SystemInterface.IO.Compression
{
    /// <summary>
    /// The static members of System.IO.Compression.ZipFile.
    /// </summary>
    public interface IZipFile
    {
        void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName);

        void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName, CompressionLevel compressionLevel, bool includeBaseDirectory, Encoding entryNameEncoding);

        void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName);

        IZipArchive Open(string archiveFileName, ZipArchiveMode mode);

        IZipArchive Open(string archiveFileName, ZipArchiveMode mode, Encoding entryNameEncoding);
    }
}
