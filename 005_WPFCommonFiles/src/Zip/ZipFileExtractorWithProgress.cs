/*
 * Extracts zip entries into a destination folder, refusing any entry whose resolved path leaves
 * that folder, and reports progress after each entry through an IPartialProgressReporter. The
 * synchronous method takes an archive that is already open. The async one opens the archive file
 * itself, runs on the thread pool and uses a private reporter that spreads a given share of
 * progress across the entries.
 */
using System;
using System.IO;
using System.IO.Compression;
using SystemInterface.IO;
using System.Threading.Tasks;
using SystemInterface.IO.Compression;
using SystemWrapper.IO.Compression;
namespace SharedManagedTypes.Zip
{
    public class ZipFileExtractorWithProgress : IZipFileExtractorWithProgress
    {
        private IDirectory _directory;
        public ZipFileExtractorWithProgress(IDirectory directory)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }
        public void ExtractToDirectory(IZipArchive source,
            string destinationDirectory,
            IPartialProgressReporter partialProgressReporter)
        {
            if (source == null || string.IsNullOrEmpty(destinationDirectory))
            {
                throw new ArgumentNullException("Can't extract to directory");
            }
            // The trailing separator keeps the prefix check exact: "C:\out\" does not match
            // "C:\outside\x", which "C:\out" would.
            string destinationRoot = Path.GetFullPath(destinationDirectory);
            if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                destinationRoot += Path.DirectorySeparatorChar;
            }
            int currentNumEntriesProcessed = 0;
            // Set once from the entry count before the loop; each later report passes the number
            // of entries done so far.
            partialProgressReporter.SetIncrement(source.Entries.Count);
            foreach (IZipArchiveEntry file in source.Entries)
            {
                currentNumEntriesProcessed++;
                string completeFileName = Path.GetFullPath(Path.Combine(destinationDirectory, file.FullName));
                if (!completeFileName.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                {
                    // An entry name such as "../x.txt" resolves above the destination and aborts
                    // the extraction, with the entries before it already written.
                    throw new IOException("Zip entry lies outside the destination directory");
                }
                // A full path with no file name part comes from an entry name ending in a
                // separator, which marks a folder entry.
                if (Path.GetFileName(completeFileName).Length == 0)
                {
                    _directory.CreateDirectory(completeFileName);
                }
                else
                {
                    _directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
                    file.Instance.ExtractToFile(completeFileName);
                }
                partialProgressReporter.Report(currentNumEntriesProcessed);
            }
        }

        /// <summary>
        /// Opens the archive file for reading and extracts it on a worker thread; progress goes
        /// from 0 to allocatedProgress as entries are written.
        /// </summary>
        public Task ExtractToDirectoryAsync(string sourceArchiveFileName, string destinationDirectory, IProgress<double> progress, double allocatedProgress)
        {
            return Task.Run(() =>
            {
                // The using declaration disposes the archive when the lambda ends, whether
                // extraction finishes or throws.
                using var archive = new ZipArchiveWrap(ZipFile.OpenRead(sourceArchiveFileName));
                ExtractToDirectory(archive, destinationDirectory, new AllocatedProgressReporter(progress, allocatedProgress));
            });
        }

        private class AllocatedProgressReporter : IPartialProgressReporter
        {
            private readonly IProgress<double> _progress;
            private readonly double _allocated;
            private double _increment;
            public AllocatedProgressReporter(IProgress<double> progress, double allocated)
            {
                _progress = progress;
                _allocated = allocated;
            }
            public IProgress<double> Progress => _progress;
            public int StartNum => 0;
            public int EndNum => 0;
            /// <summary>
            /// E.g. allocated 0.4 and 8 entries give 0.05, so the third entry reports 0.15; zero
            /// entries leave the increment at zero.
            /// </summary>
            public void SetIncrement(int numberOfSteps) => _increment = numberOfSteps == 0 ? 0 : _allocated / numberOfSteps;
            public void Report(int multiplier) => _progress?.Report(multiplier * _increment);
        }
    }
}
