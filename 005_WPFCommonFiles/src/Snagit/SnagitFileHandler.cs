/*
 * Puts a file edited in the external editor back into the project and points the media bin's
 * source at its new location. SyncFiles picks the route. A .snagx original that still exists is
 * overwritten in place. Any other file type, or a failed overwrite, falls back to copying the temp
 * file into the project folder under a unique name. Errors along either route are written to the
 * error logger, and IOException from the fallback route is not rethrown.
 */
using System;
using System.IO;
using SystemInterface.IO;
using InteropDependencies.Logging;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Snagit
{
    public class SnagitFileHandler : ISnagitFileHandler
    {
        private readonly IFile _file;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IErrorLogger _errorLogger;
        private readonly GetProjectFolderFunction _getProjectFolderFunction;
        private readonly IMediaBinGate _mediaBinGate;

        public SnagitFileHandler(IFile file, IUniqueNameCreator uniqueNameCreator, IErrorLogger errorLogger, GetProjectFolderFunction getProjectFolderFunction, IMediaBinGate mediaBinGate)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _getProjectFolderFunction = getProjectFolderFunction ?? throw new ArgumentNullException(nameof(getProjectFolderFunction));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
        }

        public void SyncFiles(string replacedFilepath, string tempFilepath)
        {
            // Only .snagx files are overwritten in place. Every other extension goes to the
            // project-folder copy.
            if (IsSnagx(replacedFilepath))
            {
                // When a .snagx original no longer exists, nothing is copied and nothing is
                // renamed.
                if (_file.Exists(replacedFilepath))
                {
                    try
                    {
                        // The third argument, true, lets the copy replace the existing original.
                        // The source is renamed only after the copy succeeds.
                        _file.Copy(tempFilepath, replacedFilepath, true);
                        _mediaBinGate.RenameSourceFile(tempFilepath, replacedFilepath);
                    }
                    catch (Exception exception)
                    {
                        _errorLogger.LogError($"Edit in Snagit: Failed to overwrite previous snagx.\nDestination {replacedFilepath} may still be locked by Snagit. Error: {exception.Message}");
                        // Any exception from the copy or the rename leads here: the copy in place
                        // is given up, and a project-folder copy is made instead.
                        RelocateAndUpdateTempSource(tempFilepath);
                    }
                }
            }
            else
            {
                RelocateAndUpdateTempSource(tempFilepath);
            }
        }

        private void RelocateAndUpdateTempSource(string tempFilepath)
        {
            try
            {
                // A null, empty or missing temp path throws here. The throw is caught below, so it
                // ends up as a logged error.
                if (string.IsNullOrEmpty(tempFilepath) || !_file.Exists(tempFilepath))
                {
                    throw new IOException("Temporary filepath for edited file was null or empty.");
                }

                // An empty result means the copy failed and was already logged by
                // CopyFileToCamtasiaFolder. It is turned into an IOException so that the media bin
                // is not renamed.
                var copiedFilePath = CopyFileToCamtasiaFolder(tempFilepath);

                if (string.IsNullOrEmpty(copiedFilePath))
                {
                    throw new IOException("Copy location for temporary file was null or empty.");
                }

                _mediaBinGate.RenameSourceFile(tempFilepath, copiedFilePath);
            }
            catch (IOException exception)
            {
                _errorLogger.LogError($"Edit in Snagit: Failed to move source file from {tempFilepath} to Camtasia folder. Error: {exception.Message}");
            }
        }

        public string CopyFileToCamtasiaFolder(string tempFilePath)
        {
            var fileName = Path.GetFileName(tempFilePath);
            var projectFolder = _getProjectFolderFunction();
            // The file keeps its name but goes into the folder returned by the project-folder
            // delegate. The unique-name creator then picks the final path, so an existing file is
            // not overwritten.
            var copiedFileUniqueFilePath = _uniqueNameCreator.GetUniqueFileName(Path.Combine(projectFolder, fileName));

            try
            {
                _file.Copy(tempFilePath, copiedFileUniqueFilePath);
            }
            catch (IOException exception)
            {
                _errorLogger.LogError($"Edit in Snagit: Failed to copy file {tempFilePath} to {copiedFileUniqueFilePath}. Error: {exception.Message}");
                // An empty string signals the failure to the caller, instead of an exception.
                return string.Empty;
            }

            return copiedFileUniqueFilePath;
        }

        private static bool IsSnagx(string filepath)
        {
            var filepathExtension = Path.GetExtension(filepath);
            // The comparison ignores case. "pic.SNAGX" counts as .snagx, while a path with no
            // extension, such as "pic", gives an empty extension and returns false.
            return !string.IsNullOrEmpty(filepathExtension) && filepathExtension.Equals(".snagx", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
