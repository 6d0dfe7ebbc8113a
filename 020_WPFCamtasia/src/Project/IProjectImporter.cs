using System;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonFiles.CustomControls;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// Imports zipped projects and templates from cptz files.
    /// </summary>
    public interface IProjectImporter
    {
        /// <summary>
        /// ImportProjectAsTemplateCommand is a Command property that, when executed,
        /// runs some logic to allow the user to select a CPTZ filename
        /// for an imported project described as a template.
        /// </summary>
        ICommand ImportProjectAsTemplateCommand { get; }

        /// <summary>
        /// ImportZippedProjectCommand is a Command property that, when executed,
        /// runs some logic to allow the user to select a CPTZ filename
        /// for an imported project zip.
        /// </summary>
        ICommand ImportZippedProjectCommand { get; }

        /// <summary>
        /// Imports a template file; the resolver decides name conflicts, and the flag lets the user
        /// open the template afterwards.
        /// </summary>
        void ImportFileAsTemplate(string filePath, IImportConflictResolver importConflictResolver, bool giveOptionToOpenTemplate);

        /// <summary>
        /// Async template import reporting progress; the result tells whether the import succeeded.
        /// </summary>
        Task<bool> ImportTemplateAsync(string filePath, IImportConflictResolver importConflictResolver, IProgress<double> progress);

        /// <summary>
        /// Imports a project contents to the project manager.
        /// </summary>
        /// <param name="sourceFilePath">Source file path.</param>
        void ImportZippedProject(string sourceFilePath);

        /// <summary>
        /// Event fired when zipped project has been imported and unpacked.
        /// </summary>
        event EventHandler<OpenProjectEventArgs> ProjectZipUnpacked;
    }
}
