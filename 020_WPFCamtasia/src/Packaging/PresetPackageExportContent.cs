/*
 * Offers the user's custom tool presets as one selectable package entry. When that entry is
 * selected, it schedules work that exports the presets into a Tools folder under the package
 * destination. The entry exists only when the preset path provider reports that user preset files
 * exist.
 */
using System;
using SystemInterface.IO;
using WPFCamtasia.Presets;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;
using Path = System.IO.Path;
using System.Threading.Tasks;

namespace WPFCamtasia.Packaging
{
    public class PresetPackageExportContent : IPackageExportContent
    {
        /// <summary>
        /// Reported once, when the export finishes; no partial progress is sent.
        /// </summary>
        private const double ProgressValueMaximum = 100d;

        private readonly IDirectory _directory;
        private readonly IPresetExporter _presetExporter;
        private readonly IPresetPathProvider _presetPathProvider;
        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public PresetPackageExportContent(IDirectory directory, IPresetExporter presetExporter, IPresetPathProvider presetPathProvider)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _presetExporter = presetExporter ?? throw new ArgumentNullException(nameof(presetExporter));
            _presetPathProvider = presetPathProvider ?? throw new ArgumentNullException(nameof(presetPathProvider));
        }

        public string ContentTitle
        {
            get
            {
                return Resources.IDS_Tools;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch with a new Guid each time, so any earlier entry and its
        /// selection are replaced.
        /// </summary>
        public void GeneratePackageContentData()
        {
            AvailablePackageContentViewModel.AvailableContent.Clear();
            if (IsEnabled)
            {
                AvailablePackageContentViewModel.AvailableContent.Add(
                    new PackageContentData(
                        Resources.IDS_Custom_Tool_Presets,
                        Guid.NewGuid(),
                        AvailablePackageContentViewModel.PackageSelectionChanged));
            }
        }

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            // Any selected entry counts; when the list is empty or nothing is selected, no work is
            // scheduled.
            if (AvailablePackageContentViewModel.SelectedContentCount > 0)
            {
                // The worker's Progress is read when the work runs, not when it is queued.
                asynchronousWorker.AddWork(() => PackagePresetsAsync(destination, asynchronousWorker.Progress), ContentTitle);
            }
        }

        private async Task PackagePresetsAsync(string destination, IProgress<double> progress)
        {
            string toolsFolderPath = Path.Combine(destination, PackagingDefines.ToolsFolderName);
            // The folder is created inside the queued work, so nothing is written until the worker
            // runs it.
            _directory.CreateDirectory(toolsFolderPath);

            await _presetExporter.ExportAsync(toolsFolderPath);

            // Reached only if the export completes without throwing.
            progress?.Report(ProgressValueMaximum);
        }

        public bool IsEnabled 
        { 
            get 
            {
                return _presetPathProvider.HasUserPresetFiles();
            } 
        }
    }
}
