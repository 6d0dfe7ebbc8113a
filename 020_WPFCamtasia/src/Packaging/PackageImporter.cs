/*
 * Imports zip package files by extracting each into a fresh temporary directory, reading its
 * packageInfo.json, and then handing the content found under each subfolder that the content
 * provider lists to that content kind's import function, along with a shared conflict resolver.
 * Packages chosen by the user run their items through a progress worker and always report back
 * through ImportFinished. Downloaded and default packages run item by item with no progress
 * display, and their outcome goes back to the download mediator. Results are grouped per content
 * type. The temporary directory is deleted in a finally block in both entry paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;
using Downloads;

namespace WPFCamtasia.Packaging
{
    public class PackageImporter : IPackageImporter
    {
        private readonly IZipFile _zipFile;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IPackageContentProvider _packageContentProvider;
        private readonly IFileAccessor<PackageData> _fileAccessor;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IImportConflictResolverFactory _importConflictResolverFactory;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        /// <summary>
        /// Serves as both the source of finished downloads, through PackageDownloaded, and the
        /// place where each download's final status is reported.
        /// </summary>
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
        private readonly IErrorLogger _errorLogger;

        public event EventHandler<PackageImportFailedEventArgs> ImportFailed;
        public event EventHandler<ImportFinishedEventArgs> ImportFinished;

        public PackageImporter(IZipFile zipFile, ITempDirectoryStorageManager tempDirectoryStorageManager,
                               IPackageContentProvider packageContentProvider,
                               IFileAccessor<PackageData> fileAccessor, IDirectory directory, IFile file,
                               IImportConflictResolverFactory importConflictResolverFactory,
                               IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory,
                               IAssetServiceDownloadMediator assetServiceDownloadMediator,
                               IErrorLogger errorLogger)
        {
            _zipFile = zipFile ?? throw new ArgumentNullException("zipFile");
            _tempDirectoryStorageManager = tempDirectoryStorageManager ??
                                           throw new ArgumentNullException("tempDirectoryStorageManager");
            _packageContentProvider =
                packageContentProvider ?? throw new ArgumentNullException("packageContentProvider");
            _fileAccessor = fileAccessor ?? throw new ArgumentNullException("fileAccessor");
            _directory = directory ?? throw new ArgumentNullException("directory");
            _file = file ?? throw new ArgumentNullException("file");
            _importConflictResolverFactory = importConflictResolverFactory ??
                                             throw new ArgumentNullException("importConflictResolverFactory");
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ??
                                                 throw new ArgumentNullException(
                                                     "progressAsynchronousWorkerFactory");
            _assetServiceDownloadMediator = assetServiceDownloadMediator ??
                                            throw new ArgumentNullException("assetServiceDownloadMediator");
            // Once the importer is built, every package the mediator reports as downloaded is
            // imported automatically, with alwaysReplace set to false.
            _assetServiceDownloadMediator.PackageDownloaded += _assetServiceDownloadMediator_PackageDownloaded;
            _errorLogger = errorLogger ?? throw new ArgumentNullException("errorLogger");
        }

        public async Task ImportAsync(string fileName)
        {
            // Assigned before the try so that the finally block can reference it even when
            // CreateDirectory throws.
            var tempDirectory = string.Empty;
            try
            {
                tempDirectory = _tempDirectoryStorageManager.CreateDirectory();
                var unpackDirectory = await UnpackPackageAsync(fileName, tempDirectory);
                await ImportPackageContentsAsync(fileName, unpackDirectory);
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
                ImportFailed?.Invoke(this, new PackageImportFailedEventArgs(fileName));
            }
            finally
            {
                _tempDirectoryStorageManager.DeleteDirectory(tempDirectory);
            }
        }

        /// <summary>
        /// Imports each *.campackage file found directly in the folder, deletes it afterwards, and
        /// removes the folder once no files are left. A missing folder is skipped quietly.
        /// </summary>
        public async Task ImportDefaultPackagesAsync(string folder)
        {
            if (!_directory.Exists(folder))
            {
                return;
            }

            var packageFiles = _directory.GetFiles(folder, "*.campackage");
            try
            {
                foreach (var packageFile in packageFiles)
                {
                    // Guid.Empty is used because these packages have no download. alwaysReplace is
                    // true, so conflicts are resolved in favour of the package.
                    await ImportDownloadedPackagesAsync(packageFile, Guid.Empty, true);
                    // ImportDownloadedPackagesAsync catches errors from unpacking and importing
                    // itself, so the package file is deleted even when its import failed.
                    await _file.DeleteAsync(packageFile);
                }

                // GetFiles is called without a pattern, so leftover files of any kind keep the
                // folder in place.
                if (!_directory.GetFiles(folder).Any())
                {
                    _directory.Delete(folder);
                }
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
            }
        }

        public async Task ImportDownloadedPackagesAsync(string downloadFileName, Guid downloadId, bool alwaysReplace)
        {
            var tempDirectory = string.Empty;
            try
            {
                // Items run sequentially in the order the provider lists them, and the mediator is
                // told the download's status in every outcome.
                tempDirectory = _tempDirectoryStorageManager.CreateDirectory();
                var unpackDirectory = await UnpackPackageAsync(downloadFileName, tempDirectory);
                var conflictResolver = _importConflictResolverFactory.Create(true, alwaysReplace);
                // Only a Failure status sets this flag. An import function returning false gives
                // Aborted, which still counts as Completed. For example, results of Success and
                // Aborted report Completed, while a single Failure reports Failed.
                var abort = false;
                var importResults = new Dictionary<string, List<PackageContentImportResult>>();
                foreach (var importContent in _packageContentProvider.PackageImportContents)
                {
                    foreach (var contentFile in
                             GetContentImportFiles(importContent.Extension, importContent.SubfolderName,
                                                   unpackDirectory))
                    {
                        var packageContentImportResult =
                            await ImportContentAsync(contentFile, importContent.AsyncImportFunc,
                                                     conflictResolver, new SilentProgress());
                        if (packageContentImportResult.Status == PackageImportStatus.Failure)
                        {
                            abort = true;
                        }

                        HandleImportResult(importResults, importContent.Type, packageContentImportResult);
                    }
                }

                // ImportFinished is raised only on failure in this path, so the results can be
                // shown. On success, only the mediator is notified.
                if (abort)
                {
                    ImportFinished?.Invoke(this, new ImportFinishedEventArgs(importResults, downloadFileName));
                    _assetServiceDownloadMediator.ImportFinished(ref downloadId, DownloadStatus.Failed,
                                                                 downloadFileName);
                }
                else
                {
                    _assetServiceDownloadMediator.ImportFinished(ref downloadId, DownloadStatus.Completed,
                                                                 downloadFileName);
                }
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
                _assetServiceDownloadMediator.ImportFinished(ref downloadId, DownloadStatus.Failed, downloadFileName);
                ImportFailed?.Invoke(this, new PackageImportFailedEventArgs(downloadFileName));
            }
            finally
            {
                _tempDirectoryStorageManager.DeleteDirectory(tempDirectory);
            }
        }

        /// <summary>
        /// This is an async void event handler. Awaiting still lets the import finish before the
        /// handler completes, and unpacking or import errors are handled inside the called method.
        /// </summary>
        private async void _assetServiceDownloadMediator_PackageDownloaded(object sender,
                                                                           AssetStoreDownloadBaseEventArgs e)
        {
            await ImportDownloadedPackagesAsync(e.DownloadFileName, e.Guid, false);
        }

        /// <summary>
        /// Extracts the archive into tempDirectory and returns that same path. The package info is
        /// read only to check it: its result is discarded, and an exception from extraction or
        /// reading propagates to the caller's catch block.
        /// </summary>
        private async Task<string> UnpackPackageAsync(string fileName, string tempDirectory)
        {
            await _zipFile.ExtractToDirectoryAsync(fileName, tempDirectory);
            var packageInfoFilePath = Path.Combine(tempDirectory, "packageInfo.json");
            _fileAccessor.Read(packageInfoFilePath, PackagingDefines.Version);
            return tempDirectory;
        }

        private async Task ImportPackageContentsAsync(string fileName, string unpackDirectory)
        {
            var importResults = new Dictionary<string, List<PackageContentImportResult>>();
            // A single resolver is shared by every item in the package, and alwaysReplace is
            // false.
            var conflictResolver = _importConflictResolverFactory.Create(true, false);
            var worker = _progressAsynchronousWorkerFactory.Create();
            // A failure inside the worker raises ImportFailed, but ImportFinished is still raised
            // after DoWorkAsync returns, carrying whatever results were collected.
            worker.WorkFailed += (_, __) =>
                { ImportFailed?.Invoke(this, new PackageImportFailedEventArgs(fileName)); };
            foreach (var importContent in _packageContentProvider.PackageImportContents)
            {
                foreach (var contentFile in GetContentImportFiles(importContent.Extension, importContent.SubfolderName,
                                                                  unpackDirectory))
                {
                    // Each file or folder becomes its own work item, labelled with its name
                    // without extension. The lambda captures the per-iteration contentFile and
                    // importContent variables, so each item imports its own content.
                    worker.AddWork(
                        async () =>
                        {
                            var packageContentImportResult =
                                await ImportContentAsync(contentFile, importContent.AsyncImportFunc, conflictResolver,
                                                         worker.Progress);
                            // All work items add their results to the same importResults
                            // dictionary.
                            HandleImportResult(importResults, importContent.Type, packageContentImportResult);
                        }, Path.GetFileNameWithoutExtension(contentFile));
                }
            }

            await worker.DoWorkAsync(Resources.IDS_Import_Package, false, false, false);
            ImportFinished?.Invoke(this, new ImportFinishedEventArgs(importResults, fileName));
        }

        /// <summary>
        /// Converts the import function's outcome into a status: true gives Success, false gives
        /// Aborted, and an exception is logged and gives Failure. Exceptions from the import
        /// function therefore never reach the caller.
        /// </summary>
        private async Task<PackageContentImportResult> ImportContentAsync(string content,
                                                                          Func<string, IImportConflictResolver,
                                                                                      IProgress<double>, Task<bool>>
                                                                              asyncImportFunc,
                                                                          IImportConflictResolver conflictResolver,
                                                                          IProgress<double> progress)
        {
            // The result is named after the content without its extension. For example,
            // "tmp/Library/item.dat" gives "item".
            var importResult = new PackageContentImportResult(Path.GetFileNameWithoutExtension(content));
            try
            {
                var isSuccess = await asyncImportFunc(content, conflictResolver, progress);
                importResult.Status = isSuccess ? PackageImportStatus.Success : PackageImportStatus.Aborted;
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
                importResult.Status = PackageImportStatus.Failure;
            }

            return importResult;
        }

        private void HandleImportResult(Dictionary<string, List<PackageContentImportResult>> results,
                                        string contentType,
                                        PackageContentImportResult packageContentImportResult)
        {
            // The first result for a content type creates that type's list, and later results for
            // the same type are appended to it.
            if (results.TryGetValue(contentType, out var contentResults))
            {
                contentResults.Add(packageContentImportResult);
            }
            else
            {
                results[contentType] = [packageContentImportResult];
            }
        }

        private IEnumerable<string> GetContentImportFiles(string extension, string subfolderName,
                                                          string directory)
        {
            // An empty or null extension means the content is a whole folder, so the subfolder
            // itself becomes the single item. Otherwise, each matching file inside the subfolder
            // is an item.
            var contentImportFiles = string.IsNullOrEmpty(extension)
                                     ? GetContentFolders(directory, subfolderName)
                                     : GetContentFiles(directory, subfolderName, extension);
            // Turns a null or empty sequence into Enumerable.Empty, so callers can always iterate
            // the result.
            return contentImportFiles != null && contentImportFiles.Any()
                   ? contentImportFiles
                   : Enumerable.Empty<string>();
        }

        private IEnumerable<string> GetContentFiles(string tempDirectory,
                                                    string subfolderName,
                                                    string extension)
        {
            var directory = Path.Combine(tempDirectory, subfolderName);
            // Path.GetExtension includes the leading dot, and == compares ordinally with case
            // sensitivity. So an extension of ".abc" matches "a.abc" but not "a.ABC", and an
            // extension written without the dot matches nothing.
            return _directory.Exists(directory)
                   ? _directory.GetFiles(directory).Where(f => Path.GetExtension(f) == extension)
                   : Enumerable.Empty<string>();
        }

        private IEnumerable<string> GetContentFolders(string tempDirectory,
                                                      string subfolderName)
        {
            var directory = Path.Combine(tempDirectory, subfolderName);
            // A missing subfolder yields no items. An existing one yields exactly one item, the
            // folder path itself.
            return _directory.Exists(directory) ? new List<string> {directory} : Enumerable.Empty<string>();
        }
    }
}
