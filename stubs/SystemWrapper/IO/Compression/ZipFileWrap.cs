// Stands in for SystemWrapper.IO.Compression.ZipFileWrap of the SystemWrapper package (assembly SystemWrapper).
using System.IO.Compression;
using System.Text;
using SystemInterface.IO.Compression;

namespace SystemWrapper.IO.Compression
{
    /// <summary>
    /// Hands on to System.IO.Compression.ZipFile.
    /// </summary>
    public class ZipFileWrap : IZipFile
    {
        public void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName)
        {
            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName);
        }

        public void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName, CompressionLevel compressionLevel, bool includeBaseDirectory, Encoding entryNameEncoding)
        {
            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, compressionLevel, includeBaseDirectory, entryNameEncoding);
        }

        public void ExtractToDirectory(string sourceArchiveFileName, string destinationDirectoryName)
        {
            ZipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
        }

        public IZipArchive Open(string archiveFileName, ZipArchiveMode mode)
        {
            return new ZipArchiveWrap(ZipFile.Open(archiveFileName, mode));
        }

        public IZipArchive Open(string archiveFileName, ZipArchiveMode mode, Encoding entryNameEncoding)
        {
            return new ZipArchiveWrap(ZipFile.Open(archiveFileName, mode, entryNameEncoding));
        }
    }
}
