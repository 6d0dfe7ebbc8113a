/*
 * Extracts a library archive into an output folder and returns that folder on success. It returns
 * an empty string when the file is missing, when the zip-slip validation delegate rejects it, or
 * when the unzipper throws LibzipUnpackException. The checks run in that order, so the validator
 * only sees paths of existing files.
 */
using System;
using System.Threading.Tasks;
using SystemInterface.IO;
using WPFCommonFiles.Libzip;
using WPFCommonFiles.Libzip.Exceptions;

namespace WPFCommonFiles.Libzip
{
    public class LibzipUnpacker : ILibzipUnpacker
    {
        private readonly ValidateZipSlipVulnarabilityFunction _validateZipSlipVulnarabilityFunction;
        private readonly ILibraryUnzipper _libraryUnzipper;
        private readonly IFile _file;

        public LibzipUnpacker(ValidateZipSlipVulnarabilityFunction validateZipSlipVulnarabilityFunction,
            ILibraryUnzipper libraryUnzipper, IFile file)
        {
            _validateZipSlipVulnarabilityFunction = validateZipSlipVulnarabilityFunction ?? throw new ArgumentNullException(nameof(validateZipSlipVulnarabilityFunction));
            _libraryUnzipper = libraryUnzipper ?? throw new ArgumentNullException(nameof(libraryUnzipper));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public async Task<string> UnzipLibzipAsync(string libzipPath, string outputLocation)
        {
            if (!_file.Exists(libzipPath))
            {
                return String.Empty;
            }

            // The validator runs before any extraction, so a rejected archive never reaches the
            // unzipper.
            if (!_validateZipSlipVulnarabilityFunction(libzipPath))
            {
                return String.Empty;
            }

            var progressReporter = new Progress<double>();
            const double libzipWeight = 0.5;

            try
            {
                await _libraryUnzipper.UnzipLibraryToLocationAsync(outputLocation, libzipPath, progressReporter,
                    libzipWeight);

            }
            catch (LibzipUnpackException)
            {
                return String.Empty;
            }

            return outputLocation;
        }
    }
}
