/*
 * Brings media files into the asset library by asking the user for files and, depending on the
 * entry point, for a destination, then handing the paths to the asset library gate. Both public
 * import methods share GetFilesToImport, which opens the file dialog at the remembered import
 * folder. ImportMediaWithLibrarySelection then shows a dialog listing the user libraries sorted by
 * name. ImportMediaToFolder skips that dialog and logs an analytics event instead. Each import
 * gets a fresh Guid as its id and is never marked silent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Library;
using InteropDependencies.AssetLibrary;

namespace WPFCamtasia.Library
{
    public class LibraryMediaImporter: ILibraryMediaImporter
    {
        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly IEditorConfig _config;
        private readonly ILibraryDialogDisplayer _libraryDialogDisplayer;
        private readonly ILibraryItemsViewModel _libraryItemsViewModel;
        private readonly ILibrarySorter _librarySorter;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        public LibraryMediaImporter(IAssetLibraryGate assetLibraryGate, IEditorConfig config, ILibraryDialogDisplayer libraryDialogDisplayer, ILibraryItemsViewModel libraryItemsViewModel, ILibrarySorter librarySorter, IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _libraryDialogDisplayer = libraryDialogDisplayer ?? throw new ArgumentNullException(nameof(libraryDialogDisplayer));
            _libraryItemsViewModel = libraryItemsViewModel ?? throw new ArgumentNullException(nameof(libraryItemsViewModel));
            _librarySorter = librarySorter ?? throw new ArgumentNullException(nameof(librarySorter));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        /// <summary>
        /// An empty result, such as a cancelled dialog, leaves the remembered path unchanged. When
        /// several files are picked, only the first file's directory is stored: picking
        /// C:\Media\a.mp4 and D:\b.png stores C:\Media.
        /// </summary>
        private string[] GetFilesToImport()
        {
            var filesToImport = _libraryDialogDisplayer.ShowOpenFileDialog(_config.GeneralConfig.MRUImportPath);
            if (filesToImport.Any())
            {
                _config.GeneralConfig.MRUImportPath = System.IO.Path.GetDirectoryName(filesToImport[0]);
            }
            return filesToImport;
        }

        public void AddFilesToLibrary(IEnumerable<string> filesToAdd, AssetViewModel selectedLibrary)
        {
            // Only user libraries are offered in the dialog, so a non-user selection falls back to
            // DefaultLibrary, which may be null. selectedLibrary itself is dereferenced here and
            // must not be null.
            AssetViewModel selectedLibraryToUse = selectedLibrary.InUserLibrary ? selectedLibrary : _libraryItemsViewModel.DefaultLibrary;
            var sortedUserCategoryLibraries = _librarySorter.SortLibraryItems(_libraryItemsViewModel.UserCategoryLibraries);
            var libraryChoice = _libraryDialogDisplayer.ShowAddToLibraryDialog(sortedUserCategoryLibraries, selectedLibraryToUse);
            // Cancelling imports nothing. When the user confirms, the library chosen in the
            // dialog, not the one passed in, sets the destination path.
            if (libraryChoice.Result)
            {
                AddFilesToLibrary(filesToAdd, libraryChoice.LibraryVM.FullItemPath, isSilentImport: false, Guid.NewGuid());
            }
        }

        /// <summary>
        /// The Guid is passed with in, so it goes by read-only reference. The file paths reach the
        /// gate unchanged.
        /// </summary>
        private void AddFilesToLibrary(IEnumerable<string> filesToAdd, string fullItemPath, bool isSilentImport, in Guid importId)
        {
            _assetLibraryGate.CreateAssetFromFiles(filesToAdd, fullItemPath, isSilentImport, importId);
        }

        public void ImportMediaWithLibrarySelection(AssetViewModel selectedLibrary)
        {
            var filesToImport = GetFilesToImport();

            if (!filesToImport.Any())
            {
                return;
            }
            AddFilesToLibrary(filesToImport.ToList(), selectedLibrary);
        }

        public void ImportMediaToFolder(AssetViewModel destinationFolder, AssetViewModel selectedLibrary)
        {
            var filesToImport = GetFilesToImport();

            if (!filesToImport.Any())
            {
                return;
            }

            // A null or non-folder destination falls back to the selected library. If that is null
            // too, reading FullItemPath throws.
            var folder = destinationFolder != null && destinationFolder.IsFolder ? destinationFolder : selectedLibrary;
            // The event is logged before the gate call, so it is recorded even if the import
            // itself then fails.
            _projectAnalyticsEventTracker.AddedNewLibraryItem();
            AddFilesToLibrary(filesToImport.ToList(), folder.FullItemPath, isSilentImport: false, Guid.NewGuid());
        }
    }
}
