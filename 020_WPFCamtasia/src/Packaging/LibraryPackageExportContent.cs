/*
 * Supplies the library group of a package export. GeneratePackageContentData creates one
 * selectable entry per library and records which library each entry stands for.
 * AddPackageExportWorkForContent later uses that map to queue one background export per selected
 * library. The exports go into a "Libraries" subfolder of the destination. The group is always
 * enabled, even when there are no libraries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SystemInterface.IO;
using WPFCamtasia.Library;
using WPFCommonFiles.Library;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;


namespace WPFCamtasia.Packaging
{
    public class LibraryPackageExportContent : IPackageExportContent
    {
        private readonly ILibraryItemsViewModel _libraryItemsViewModel;
        private readonly ILibraryExportManager _libraryExportManager;
        private readonly IDirectory _directory;
        /// <summary>
        /// Cleared and refilled together with AvailableContent, so every listed entry maps to its
        /// library. It is keyed by the entry instances created in GeneratePackageContentData.
        /// </summary>
        private readonly Dictionary<PackageContentData, AssetViewModel> _packageContentToLibraries = new Dictionary<PackageContentData, AssetViewModel>();

        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public LibraryPackageExportContent(ILibraryItemsViewModel libraryItemsViewModel,
            ILibraryExportManager libraryExportManager, IDirectory directory)
        {
            _libraryItemsViewModel = libraryItemsViewModel ?? throw new ArgumentNullException(nameof(libraryItemsViewModel));
            _libraryExportManager = libraryExportManager ?? throw new ArgumentNullException(nameof(libraryExportManager));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        public string ContentTitle => Resources.IDS_Libraries;

        public bool IsEnabled => true;

        public void GeneratePackageContentData()
        {
            AvailablePackageContentViewModel.AvailableContent.Clear();
            _packageContentToLibraries.Clear();
            foreach (AssetViewModel library in _libraryItemsViewModel.Libraries)
            {
                // The id comes from the library's asset id, so unlike the other groups it stays
                // the same across regenerations.
                var contentData = new PackageContentData(library.ItemName, library.AssetId, AvailablePackageContentViewModel.PackageSelectionChanged);
                _packageContentToLibraries[contentData] = library;
                AvailablePackageContentViewModel.AvailableContent.Add(contentData);
            }
        }

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            string subfolder = System.IO.Path.Combine(destination, "Libraries");
            if (AvailablePackageContentViewModel.SelectedContentCount > 0)
            {
                _directory.CreateDirectory(subfolder);
            }

            // Each iteration gets its own library variable, so every queued lambda exports its own
            // library rather than the last one.
            foreach (var availableContent in AvailablePackageContentViewModel.AvailableContent.Where(c=>c.IsSelectedForPackaging))
            {
                // An entry that is not in the map is skipped and no work is queued for it.
                if (_packageContentToLibraries.TryGetValue(availableContent, out var library))
                {
                    // Each job is labelled with its library name, so every library appears as its
                    // own work item.
                    asynchronousWorker.AddWork(() => _libraryExportManager.ExportLibraryAsync(library, subfolder, asynchronousWorker.Progress), library.ItemName);
                }
            }
        }
    }
}
