/*
 * Imports libzip files in three ways: a void batch call into a given library, a silent single-file
 * call that returns Task<bool> and takes a conflict resolver, and an unzip call tied to an import
 * id. Results arrive through four events, and the cancel and failure events share one event-args
 * type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibzipImporter
    {
        void ImportLibzips(IEnumerable<string> libzipFiles, AssetViewModel libraryToImportTo);

        Task<bool> ImportLibzipFileSilentlyAsync(string libzipFile, IImportConflictResolver importConflictResolver,
                                        IProgress<double> progress);

        Task UnzipLibraryAsync(AssetViewModel parentAssetViewModel, string libzipFile,
                                IProgress<double> progress, Guid importId,
                                bool isSilentImport);

        event EventHandler<LibraryImportSuccessfulEventArgs> ImportSucceeded;
        event EventHandler<CreateNewLibraryEventArgs> CreateNewLibrary;
        event EventHandler<LibraryImportAbortedEventArgs> ImportCanceled;
        event EventHandler<LibraryImportAbortedEventArgs> ImportFailed;
    }
}
