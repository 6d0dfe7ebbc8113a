/*
 * Offers the user's current keyboard shortcuts as a single package entry. When that entry is
 * selected, it schedules work that writes them to one .camshortcuts file in a Shortcuts folder
 * under the package destination. The content is always enabled.
 */
using System;
using SystemInterface.IO;
using System.Linq;
using WPFCamtasia.Shortcuts;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;

using Path = System.IO.Path;
using System.Threading.Tasks;

namespace WPFCamtasia.Packaging
{
    public class ShortcutPackageExportContent : IPackageExportContent
    {
        private const double ProgressValueMaximum = 100d;

        private readonly IShortcutBroker _shortcutBroker;
        private readonly IDirectory _directory;
        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public ShortcutPackageExportContent(IShortcutBroker shortcutBroker, IDirectory directory)
        {
            _shortcutBroker = shortcutBroker ?? throw new ArgumentNullException(nameof(shortcutBroker));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        public string ContentTitle
        {
            get
            {
                return Resources.IDS_Shortcuts;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public void GeneratePackageContentData()
        {
            // Replaces the list with exactly one entry under a new Guid;
            // AddPackageExportWorkForContent relies on that entry being there.
            AvailablePackageContentViewModel.AvailableContent.Clear();

            AvailablePackageContentViewModel.AvailableContent.Add(
                new PackageContentData(
                    Resources.IDS_My_Shortcuts,
                    Guid.NewGuid(),
                    AvailablePackageContentViewModel.PackageSelectionChanged));
        }

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            // First() throws InvalidOperationException if GeneratePackageContentData has not
            // filled the list yet.
            if (AvailablePackageContentViewModel.AvailableContent.First().IsSelectedForPackaging)
            {
                // The worker's Progress is read when the queued work runs.
                asynchronousWorker.AddWork(() => ExportShortcutsAsync(destination, asynchronousWorker.Progress), ContentTitle);
            }
        }

        private async Task ExportShortcutsAsync(string destination, IProgress<double> progress)
        {
            string shortcutsFolderPath = Path.Combine(destination, PackagingDefines.ShortcutsFolderName);
            // Created when the work runs, not when it is queued.
            _directory.CreateDirectory(shortcutsFolderPath);

            // The file name is the default export name from resources plus the .camshortcuts
            // extension, placed inside the Shortcuts folder.
            string shortcutsPath = Path.Combine(shortcutsFolderPath, Resources.IDS_Export_Shortcuts_Default_Name + ".camshortcuts");
            await _shortcutBroker.ExportCurrentShortcutsAsync(shortcutsPath);

            // Full progress is reported only after the export task completes; an export that
            // throws reports nothing.
            progress?.Report(ProgressValueMaximum);
        }
    }
}
