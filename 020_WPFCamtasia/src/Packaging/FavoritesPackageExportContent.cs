/*
 * Supplies the favorites group of a package export. The group holds at most one entry, and only
 * while the favorites file exists. If that entry is selected, AddPackageExportWorkForContent
 * creates a "Favorites" subfolder under the destination right away. It then queues a background
 * job that copies the favorites file into that subfolder as "Favorites.json".
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCamtasia.Favorites;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Packaging
{
    public class FavoritesPackageExportContent : IPackageExportContent
    {
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IFavoritesPathProvider _favoritesPathProvider;

        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public FavoritesPackageExportContent(IFavoritesPathProvider favoritesPathProvider, IDirectory directory,
            IFile file)
        {
            _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public string ContentTitle => Resources.IDS_Tools_Favorites;

        public void GeneratePackageContentData()
        {
            AvailablePackageContentViewModel.AvailableContent.Clear();

            // The list stays empty when there is no favorites file, matching IsEnabled below.
            if (_file.Exists(_favoritesPathProvider.FilePath))
            {
                AvailablePackageContentViewModel.AvailableContent.Add(new PackageContentData(Resources.IDS_My_Favorites, Guid.NewGuid(), AvailablePackageContentViewModel.PackageSelectionChanged));
            }
        }

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            string subfolderPath = System.IO.Path.Combine(destination, "Favorites");
            if (AvailablePackageContentViewModel.SelectedContentCount > 0)
            {
                // The folder is created when the work is queued, not when the job runs.
                _directory.CreateDirectory(subfolderPath);
            }

            // This is the same test as the SelectedContentCount check above, so both are true
            // together.
            if (AvailablePackageContentViewModel.AvailableContent.Where(c => c.IsSelectedForPackaging).Any())
            {
                asynchronousWorker.AddWork(() => ExportFavoritesAsync(subfolderPath, asynchronousWorker.Progress), ContentTitle);
            }
        }

        private async Task ExportFavoritesAsync(string subfolderPath, IProgress<double>? progress)
        {
            string exportToPath = System.IO.Path.Combine(subfolderPath, "Favorites.json");
            // The source file is read when the job runs. Its contents at that moment are copied,
            // not its contents when the list was built.
            await _file.CopyAsync(_favoritesPathProvider.FilePath, exportToPath);

            if (progress != null)
            {
                progress.Report(100);
            }
        }

        /// <summary>
        /// Evaluated on each read, so it follows the favorites file appearing or being deleted.
        /// </summary>
        public bool IsEnabled => _file.Exists(_favoritesPathProvider.FilePath);
    }
}
