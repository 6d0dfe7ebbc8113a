/*
 * Extracts a library zip archive into a target folder while reporting progress.
 * UnzipLibraryToLocationAsync first makes sure the folder exists, then asks the disk-space checker
 * whether the archive fits there. Only after both steps does it await the progress-reporting
 * extractor.
 */
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using System;
using System.IO;
using System.Threading.Tasks;
using NeverTranslateNS;
using WPFCommonFiles.Libzip.Exceptions;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Libzip
{
    public class LibraryUnzipper : ILibraryUnzipper
    {
        private readonly IDirectory _directory;
        private readonly IZipArchiveDiskSpaceChecker _zipArchiveDiskSpaceChecker;
        private readonly IZipFileExtractorWithProgress _zipFileExtractorWithProgress;

        public LibraryUnzipper(IDirectory directory,
                               IZipArchiveDiskSpaceChecker zipArchiveDiskSpaceChecker,
                               IZipFileExtractorWithProgress zipFileExtractorWithProgress)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _zipArchiveDiskSpaceChecker = zipArchiveDiskSpaceChecker ?? throw new ArgumentNullException(nameof(zipArchiveDiskSpaceChecker));
            _zipFileExtractorWithProgress = zipFileExtractorWithProgress ?? throw new ArgumentNullException(nameof(zipFileExtractorWithProgress));
        }

        public async Task UnzipLibraryToLocationAsync(string location,
                                                      string libraryPath,
                                                      IProgress<double> progress,
                                                      double allocatedProgress)
        {
            // The folder is created before the space check, so it stays on disk even when the
            // check then throws.
            if (!_directory.Exists(location))
            {
                _directory.CreateDirectory(location);
            }
            // Checked up front so extraction never starts without enough room; a failed check
            // surfaces as a LibzipUnpackException with a non-localized message.
            if (!_zipArchiveDiskSpaceChecker.HasEnoughDiskSpaceToUnzipArchive(libraryPath, location))
            {
                throw new LibzipUnpackException("There's not enough space in unzip location.".NeverTranslate());
            }

            // progress and allocatedProgress pass through unchanged; the extractor decides how the
            // allocated share is reported.
            await _zipFileExtractorWithProgress.ExtractToDirectoryAsync(libraryPath, location, progress, allocatedProgress);
        }
    }
}
