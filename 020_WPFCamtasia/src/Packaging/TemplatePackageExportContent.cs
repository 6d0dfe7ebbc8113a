using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SystemInterface.IO;
using WPFCamtasia.Project;
using WPFCommonFiles.Templates;
using WPFCommonFiles.Workers;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// Provides the Templates content when exporting a package. 
    /// </summary>
    public class TemplatePackageExportContent : IPackageExportContent
    {
        public AvailablePackageContentViewModel AvailablePackageContentViewModel { get; } = new();

        private readonly ITemplatePopulator _templatePopulator;
        private readonly IProjectZipper _projectZipper;
        private readonly IDirectory _directory;
        private readonly Dictionary<PackageContentData, TemplateData> _packageContentToTemplates = new();

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="templatePopulator">An object that can find the available templates (not null).</param>
        /// <param name="projectZipper">An object that can zip a project (not null).</param>
        /// <param name="directory">An object that can create directories (not null).</param>
        public TemplatePackageExportContent(ITemplatePopulator templatePopulator, IProjectZipper projectZipper, IDirectory directory)
        {
            _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
            _projectZipper = projectZipper ?? throw new ArgumentNullException(nameof(projectZipper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        /// <summary>
        /// The user-visible title for this content type.
        /// </summary>
        public string ContentTitle => Resources.IDS_Templates;
        
        /// <summary>
        /// Tells whether there are any templates available to be packaged.
        /// </summary>
        public bool IsEnabled => _templatePopulator.AvailableTemplates.Any();
        
        /// <summary>
        /// Creates a list of available templates that the user can select for packaging.
        /// </summary>
        public void GeneratePackageContentData()
        {
            // Both collections are cleared together so that calling this again neither duplicates
            // entries nor keeps mappings for entries no longer listed.
            AvailablePackageContentViewModel.AvailableContent.Clear();
            _packageContentToTemplates.Clear();

            foreach (TemplateData data in _templatePopulator.AvailableTemplates)
            {
                PackageContentData packageData = new PackageContentData(data.TemplateDisplayName, Guid.NewGuid(), AvailablePackageContentViewModel.PackageSelectionChanged);
                _packageContentToTemplates[packageData] = data;
                AvailablePackageContentViewModel.AvailableContent.Add(packageData);
            }
        }

        /// <summary>
        /// Queues up the work to package this content type.
        /// </summary>
        /// <param name="destination">The destination for the export.</param>
        /// <param name="asynchronousWorker">A worker that can package the content.</param>
        public void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker)
        {
            // For example, a destination of C:\Export gives C:\Export\Templates.
            string templateDestinationDirectory = Path.Combine(destination, "Templates");

            // The folder is created only when something is selected, so an export with no
            // templates chosen leaves no empty Templates folder. It is created here, before any
            // job is queued, so it already exists when the queued jobs run.
            if (AvailablePackageContentViewModel.SelectedContentCount > 0)
            {
                _directory.CreateDirectory(templateDestinationDirectory);
            }

            // Add work to package the selected items.
            foreach (PackageContentData data in AvailablePackageContentViewModel.AvailableContent.Where(c => c.IsSelectedForPackaging))
            {
                // Selected entries missing from the map are skipped. The map only holds entries
                // created by the last GeneratePackageContentData call.
                if (_packageContentToTemplates.TryGetValue(data, out TemplateData? templateData))
                {
                    // The lambda captures this iteration's templateData, so each queued job
                    // archives its own template into the shared folder. The work runs later on the
                    // worker, not during this loop.
                    asynchronousWorker.AddWork(() => _projectZipper.ExportPackageTemplateAsync(templateData.TemplateDirectory, templateDestinationDirectory, asynchronousWorker.Progress), templateData.TemplateDisplayName);
                }
            }
        }
    }
}
