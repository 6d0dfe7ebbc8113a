/*
 * Supplies the exporter-preset group of a package export. GeneratePackageContentData rebuilds the
 * selectable list from the user's presets. After the user picks entries,
 * AddPackageExportWorkForContent turns the selected titles into preset file paths and queues one
 * background job. That job copies the files into an "ExportPresets" subfolder of the destination.
 * The group is offered only while at least one user preset exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCamtasia.Sorting;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Packaging
{
    public class ExporterPresetPackageExportContent : IPackageExportContent
    {
        private readonly IExporterPresetsService _exporterPresetsService;
        private readonly IFile _file;
        private readonly IDirectory _directory;

        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new AvailablePackageContentViewModel();

        public ExporterPresetPackageExportContent(IExporterPresetsService exporterPresetsService, IFile file,
            IDirectory directory)
        {
            _exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        public string ContentTitle => Resources.IDS_Exporter_Presets;

        public bool IsEnabled => _exporterPresetsService.UserPresets.Any();

        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            List<string> presetsFilesToExport = new List<string>();
            // Each selection maps back by its title, which holds the preset's display name, so
            // GetPresetFilePath receives the same name the list showed.
            foreach (var preset in AvailablePackageContentViewModel.AvailableContent.Where(c => c.IsSelectedForPackaging))
            {
                presetsFilesToExport.Add(_exporterPresetsService.GetPresetFilePath(preset.Title));
            }

            // With nothing selected, no work is queued and no subfolder is created.
            if (presetsFilesToExport.Count > 0)
            {
                asynchronousWorker.AddWork(() => PackagePresetsAsync(presetsFilesToExport, destination, asynchronousWorker.Progress), ContentTitle);
            }
        }

        private async Task PackagePresetsAsync(List<string> files,
            string destination,
            IProgress<double>? progress)
        {
            string subfolderPath = System.IO.Path.Combine(destination, "ExportPresets");
            _directory.CreateDirectory(subfolderPath);

            foreach (var file in files)
            {
                // A preset whose file no longer exists is skipped without error.
                if (_file.Exists(file))
                {
                    await _file.CopyAsync(file, System.IO.Path.Combine(subfolderPath, System.IO.Path.GetFileName(file)));
                }
            }

            // Progress is reported once, as 100, after all copies finish. There is no per-file
            // progress.
            if (progress != null)
            {
                progress.Report(100);
            }
        }

        public void GeneratePackageContentData()
        {
            // Clearing fires the collection-change handler, so the selection state is recounted
            // before the new items arrive.
            AvailablePackageContentViewModel.AvailableContent.Clear();

            foreach (var preset in _exporterPresetsService.UserPresets.OrderBy(preset => preset.DisplayName, new NaturalStringComparer()))
            {
                // Each item gets a new random id, so ids do not carry over between regenerations.
                // The callback ties each item's selection changes to the group's recount.
                var contentData = new PackageContentData(preset.DisplayName, Guid.NewGuid(), AvailablePackageContentViewModel.PackageSelectionChanged);
                AvailablePackageContentViewModel.AvailableContent.Add(contentData);
            }
        }
    }
}
