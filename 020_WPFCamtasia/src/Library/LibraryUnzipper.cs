/*
 * Extracts a zipped library into a target folder. The folder is created if needed, and the work
 * stops with an exception before extraction when the disk-space check fails.
 */
using System.IO.Compression;
using System.Threading.Tasks;
using NeverTranslateNS;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using WPFCamtasia.Library.Exceptions;

namespace WPFCamtasia.Library
{
    public class LibraryUnzipper: ILibraryUnzipper
    {
        private readonly IDirectory _directory;
        private readonly IZipArchiveDiskSpaceChecker _zipArchiveDiskSpaceChecker;
        private readonly IZipFileExtractorWithProgress _zipFileExtractorWithProgress;

        public LibraryUnzipper(IDirectory directory, IZipArchiveDiskSpaceChecker zipArchiveDiskSpaceChecker, IZipFileExtractorWithProgress zipFileExtractorWithProgress)
        {
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _zipArchiveDiskSpaceChecker = zipArchiveDiskSpaceChecker ?? throw new System.ArgumentNullException(nameof(zipArchiveDiskSpaceChecker));
            _zipFileExtractorWithProgress = zipFileExtractorWithProgress ?? throw new System.ArgumentNullException(nameof(zipFileExtractorWithProgress));
        }

        /// <summary>
        /// The directory is created first, so the space check and the extraction have a real
        /// target. A failed check throws LibraryImportException with nothing extracted. The
        /// progress values go to the extractor unchanged, and this method reports no progress of
        /// its own.
        /// </summary>
        public async Task UnzipLibraryToLocationAsync(string location, string libraryPath, System.IProgress<double> progress, double allocatedProgress)
        {
            if (!_directory.Exists(location))
            {
                _directory.CreateDirectory(location);
            }

            if (!_zipArchiveDiskSpaceChecker.HasEnoughDiskSpaceToUnzipArchive(libraryPath, location))
            {
                throw new LibraryImportException(NeverTranslateClass.NeverTranslate("There's not enough space in unzip location."));
            }

            await _zipFileExtractorWithProgress.ExtractToDirectoryAsync(libraryPath, location, progress, allocatedProgress);
        }
    }
}
