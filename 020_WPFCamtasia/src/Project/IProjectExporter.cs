using System.Windows.Input;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// IProjectExporter is responsible for implementing the File >
    /// Export options (e.g., export for collaboration, export as zip).
    /// Thi interface provides a testable API on the ProjectExporter
    /// itself to facilitate unit testing.
    /// </summary>
    public interface IProjectExporter
    {
        /// <summary>
        /// ExportAsZipCommand is a Command property that, when executed,
        /// runs some logic to allow the user to select a CPTZ filename
        /// for an exported project zip.
        /// </summary>
        ICommand ExportAsZipCommand { get; }

        /// <summary>
        /// ExportForCollaborationCommand is a Command property that,
        /// when executed, runs some logic to allow the user to select
        /// a CPTZ filename for an exported collaboration project zip.
        /// </summary>
        ICommand ExportForCollaborationCommand { get; }

        /// <summary>
        /// ExportTemplate exports a temporarily saved template project (.tscproject)
        /// into a template (.cptz) file of the same name at the destination file
        /// path.
        /// </summary>
        /// <param name="templateProjectPath">The full path to the temporary template project file. </param>
        /// <param name="defaultFileName">This defines the extension that is added to the file path that the template will be saved to.</param>
        void ExportTemplate(string templateProjectPath, string defaultFileName);
    }
}
