/*
 * Opens the archive read-only to total its entries' sizes, then finds the drive root of the
 * destination and asks the storage helper for that drive's free space. The archive is closed
 * before the drive is queried.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO.Compression;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Compares the free space on the destination's drive with twice the archive's uncompressed
    /// size (the unzipped files and the same amount again while unzipping).
    /// </summary>
    public class ZipArchiveDiskSpaceChecker : IZipArchiveDiskSpaceChecker
    {
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IZipFile _zipFile;

        public ZipArchiveDiskSpaceChecker(IHardDriveStorage hardDriveStorage, IZipFile zipFile)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        public bool HasEnoughDiskSpaceToUnzipArchive(string zipArchiveFileName, string destinationPath)
        {
            long uncompressedSize;
            using (var archive = _zipFile.Open(zipArchiveFileName, ZipArchiveMode.Read))
            {
                // Enumerable.Sum over long is checked, so an impossibly large total throws
                // OverflowException instead of wrapping.
                uncompressedSize = archive.Entries.Sum(entry => entry.Instance.Length);
            }

            // GetFullPath resolves a relative destination against the current directory before its
            // root is taken, so clips\out on a C: working directory gives C:\.
            var driveName = Path.GetPathRoot(Path.GetFullPath(destinationPath));
            // Example: 3 GB uncompressed needs at least 6 GB free; exactly 6 GB passes, because
            // the comparison is >=.
            return _hardDriveStorage.GetAvailableFreeSpaceOnDrive(driveName) >= 2 * uncompressedSize;
        }
    }
}
