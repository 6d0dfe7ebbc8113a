/*
 * Zips every file under a directory into a new archive and reports progress as the fraction of
 * total bytes read so far. CreateFromDirectory deletes any existing archive and sums the file
 * sizes. For each file it then creates an entry at the file's relative path and copies the file
 * through a progress stream whose read counts feed one running total. Entry names use
 * CrossPlatformZipEncoder as their encoding, cancellation ends the call quietly, and other system
 * exceptions come out as ZipFileFailedException.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
namespace SharedManagedTypes.Zip
{
    public class ProgressZipFile : IFileZipper
    {
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        private readonly IProgressFileStream _progressFileStream;
        public ProgressZipFile(IFile file, IZipFile zipFile, IProgressFileStream progressFileStream)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _progressFileStream = progressFileStream ?? throw new ArgumentNullException(nameof(progressFileStream));
        }
        public void CreateFromDirectory(IDirectoryInfo directoryInfo,
            string destinationArchiveFileName,
            IProgress<double> progress = null)
        {
            try
            {
                if (_file.Exists(destinationArchiveFileName))
                {
                    _file.Delete(destinationArchiveFileName);
                }
                var allFileInfosToZip = directoryInfo.GetFiles("*", SearchOption.AllDirectories);
                // The sum is stored as a double so that the later division gives a fraction; e.g.
                // files of 300 and 700 bytes reach 0.3 once the first is copied.
                double totalBytes = allFileInfosToZip.Sum(f => f.Length);
                long currentBytes = 0;
                using (var archive = _zipFile.Open(destinationArchiveFileName, ZipArchiveMode.Create, new CrossPlatformZipEncoder()))
                {
                    foreach (var fileInfo in allFileInfosToZip)
                    {
                        // A new reporter is made for each file, but all of them add to the same
                        // currentBytes, so the total runs on across files rather than restarting.
                        var progressReport = new ProgressReport<int>(i =>
                        {
                            currentBytes += i;
                            progress?.Report(currentBytes / totalBytes);
                        });
                        DoFileZip(archive, fileInfo, directoryInfo, progressReport);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (SystemException)
            {
                // Only a message is passed on; ZipFileFailedException thrown inside derives from
                // Exception, not SystemException, so it passes through this handler unchanged.
                throw new ZipFileFailedException("Zip file failed");
            }
        }
        /// <summary>
        /// CreateFromDirectory run on the thread pool; its exceptions come out through the Task.
        /// </summary>
        public Task CreateFromDirectoryAsync(IDirectoryInfo directoryInfo,
            string destinationArchiveFileName,
            IProgress<double> progress = null)
        {
            return Task.Run(() => CreateFromDirectory(directoryInfo, destinationArchiveFileName, progress));
        }
        private void DoFileZip(IZipArchive zipArchive,
            IFileInfo fileInfo,
            IDirectoryInfo directoryInfo,
            IProgress<int> progressReport)
        {
            var relativePath = GetRelativePath(fileInfo.FullName, directoryInfo.FullName);
            if (relativePath == null)
            {
                throw new ZipFileFailedException("Failed to get relative path");
            }
            var zipEntry = zipArchive.CreateEntry(relativePath);
            // Takes the ticks of the file's local write time but keeps the offset the new entry
            // already carries.
            zipEntry.LastWriteTime = new DateTimeOffset(fileInfo.LastWriteTime.Ticks, zipEntry.LastWriteTime.Offset);
            // No write sink is passed, since only the reads of the source file are counted.
            using (var input = _progressFileStream.OpenProgressFileStream(fileInfo.FullName, progressReport, null))
            using (var ostream = zipEntry.Open())
            {
                input.CopyTo(ostream);
            }
        }
        public string GetRelativePath(string filename, string sourceDirectoryName)
        {
            try
            {
                Uri pathUri = new Uri(filename);
                // Folders must end in a slash
                if (!sourceDirectoryName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    sourceDirectoryName += Path.DirectorySeparatorChar;
                }
                Uri folderUri = new Uri(sourceDirectoryName);
                // E.g. folder "C:\data\" and file "C:\data\sub\my file.txt" give
                // "sub/my%20file.txt", which becomes "sub\my file.txt" on Windows.
                return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
            }
            catch
            {
                // Any failure, such as a relative path the Uri constructor rejects, yields null,
                // which DoFileZip turns into ZipFileFailedException.
                return null;
            }
        }
    }
}
