/*
 * Imports library archive files into an asset library, either as queued background work with
 * progress or as a single awaited import. ImportLibzips queues one UnzipLibraryAsync call per file
 * on a worker from the factory. Failures the worker reports go to HandleImportFailure, which
 * raises ImportFailed and logs the exception. ImportLibzipFileSilentlyAsync first raises
 * CreateNewLibrary so a subscriber can supply the target library, then unzips into it.
 * UnzipLibraryAsync hands extraction to the unpack service, turns the outcome into ImportSucceeded
 * or ImportCanceled, and rethrows so the caller also sees the exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Library;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library
{
    public class LibzipImporter : ILibzipImporter
    {
        private readonly ILibraryUnpackService _libraryUnpackService;
        private readonly IErrorLogger _errorLogger;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;

        public event EventHandler<LibraryImportSuccessfulEventArgs>? ImportSucceeded;

        public event EventHandler<LibraryImportAbortedEventArgs>? ImportCanceled;

        public event EventHandler<LibraryImportAbortedEventArgs>? ImportFailed;

        public event EventHandler<CreateNewLibraryEventArgs>? CreateNewLibrary;

        /// <summary>
        /// Any null dependency throws ArgumentNullException here, so the other members use the
        /// fields without null checks.
        /// </summary>
        public LibzipImporter(ILibraryUnpackService libraryUnpackService,
            IErrorLogger errorLogger,
            IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory)
        {
            _libraryUnpackService = libraryUnpackService ?? throw new ArgumentNullException(nameof(libraryUnpackService));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
        }
        
        public void ImportLibzips(IEnumerable<string> libzipFiles, AssetViewModel libraryToImportTo)
        {
            var worker = _progressAsynchronousWorkerFactory.Create();

            // The handler is attached before any work is queued or started, so a failure in any
            // file reaches it; it reports the shared target library, not the file that failed.
            worker.WorkFailed += (_, eventArgs) => HandleImportFailure(libraryToImportTo, eventArgs.Exception);
            
            foreach(var libzipFile in libzipFiles)
            {
                // Each file becomes one work item labelled with its file name; a C# foreach
                // variable is fresh on each iteration, so each lambda unzips its own file. False
                // marks the import as not silent.
                worker.AddWork(() => UnzipLibraryAsync(libraryToImportTo, libzipFile, worker.Progress, Guid.Empty, false), Path.GetFileName(libzipFile));
            }

            // The worker is started but not awaited, so results reach callers only through the
            // events.
            worker.DoWorkAsync(Resources.IDS_Import_Library_From_Libzip);
        }

        public async Task<bool> ImportLibzipFileSilentlyAsync(string libzipFile, IImportConflictResolver importConflictResolver, IProgress<double> progress)
        {
            // The new library is named after the file without its extension, e.g.
            // "C:\Assets\Icons.libzip" gives "Icons".
            var args = new CreateNewLibraryEventArgs { LibraryName = Path.GetFileNameWithoutExtension(libzipFile) };
            // CreatedLib is read back from args after the event returns, so a subscriber must set
            // it synchronously during this call.
            CreateNewLibrary?.Invoke(this, args);
            
            // Passing true flags the success event as silent; any exception from unzipping
            // propagates out of this method.
            await UnzipLibraryAsync(args.CreatedLib, libzipFile, progress, Guid.Empty, true);

            return true;
        }

        private void HandleImportFailure(AssetViewModel assetViewModel, Exception exception)
        {
            var eventArgs = new LibraryImportAbortedEventArgs(assetViewModel, Guid.Empty, string.Empty)
            {
                Exception = exception
            };
            ImportFailed?.Invoke(this, eventArgs);

            // Subscribers are notified before the exception is logged.
            _errorLogger.LogException(exception);
        }

        public async Task UnzipLibraryAsync(AssetViewModel parentAssetViewModel, string libzipFile, IProgress<double> progress, Guid importId, bool isSilentImport)
        {
            try
            {
                var createdLibraryAssets = await _libraryUnpackService.UnzipLibraryAsync(parentAssetViewModel, libzipFile, progress);

                var libraryImportSuccessfulEventArgs = new LibraryImportSuccessfulEventArgs(parentAssetViewModel, createdLibraryAssets, isSilentImport, importId, libzipFile);
                ImportSucceeded?.Invoke(this, libraryImportSuccessfulEventArgs);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported but not logged, and is rethrown so the awaiting caller
                // or worker still sees it.
                ImportCanceled?.Invoke(this, new LibraryImportAbortedEventArgs(parentAssetViewModel, importId, string.Empty));
                throw;
            }
            catch (Exception e)
            {
                // Other failures are logged here and rethrown unchanged for the caller to handle.
                _errorLogger.LogException(e);
                throw;
            }
        }
    }
}
