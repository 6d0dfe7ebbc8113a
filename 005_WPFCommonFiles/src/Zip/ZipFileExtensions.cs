/*
 * Async wrappers over IZipFile that run the synchronous extract and create calls on the thread
 * pool with Task.Run, so their exceptions come out through the returned Task. One variant first
 * asks an IEncodingFinder whether the archive's entry names decode under a known encoding. When
 * none does, it hands the work to an action supplied by the caller.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using SystemInterface.IO.Compression;
namespace SharedManagedTypes.Zip
{
    public static class ZipFileExtensions
    {
        public static Task ExtractToDirectoryAsync(this IZipFile zipFile,
            string sourceArchiveFileName,
            string destinationDirectoryName)
        {
            return Task.Run(() =>
            {
                zipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
            });
        }
        public static Task ExtractToDirectoryForEncodingAsync(
            this IZipFile zipFile,
            Action<string, string> alternativeUnzipAction,
            IEncodingFinder encodingFinder,
            string sourceArchiveFileName, 
            string destinationDirectoryName)
        {
            return Task.Run(() =>
            {
                // Only whether the finder returns null decides the path; the encoding it finds is
                // not passed on, and an exception from the finder faults the task.
                if (encodingFinder.FindProperEncodingOpenZipFile(sourceArchiveFileName) == null)
                {
                    // The action receives the archive path and then the destination path.
                    alternativeUnzipAction(sourceArchiveFileName, destinationDirectoryName);
                    return;
                }
                zipFile.ExtractToDirectory(sourceArchiveFileName, destinationDirectoryName);
            });
        }
        public static Task CreateFromDirectoryAsync(this IZipFile zipFile,
            string sourceDirectoryName,
            string destinationArchiveFileName)
        {
            return Task.Run(() =>
            {
                zipFile.CreateFromDirectory(
                    sourceDirectoryName,
                    destinationArchiveFileName);
            });
        }
        /// <summary>
        /// Passes the compression level, whether to include the base folder, and the entry name
        /// encoding straight through.
        /// </summary>
        public static Task CreateFromDirectoryAsync(this IZipFile zipFile,
            string sourceDirectoryName,
            string destinationArchiveFileName,
            CompressionLevel compressionLevel,
            bool includeBaseDirectory,
            Encoding entryNameEncoding)
        {
            return Task.Run(() =>
            {
                zipFile.CreateFromDirectory(
                    sourceDirectoryName,
                    destinationArchiveFileName,
                    compressionLevel,
                    includeBaseDirectory,
                    entryNameEncoding);
            });
        }
    }
}
