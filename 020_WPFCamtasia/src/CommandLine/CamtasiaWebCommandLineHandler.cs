/*
 * Takes command-line files that pass the open-project helper's web-project extension check and
 * hands them to the project importer, which imports them as zipped projects.
 */
using System;
using WPFCamtasia.Project;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Project;

namespace WPFCamtasia.CommandLine
{
    public class CamtasiaWebCommandLineHandler : ICommandLineHandler
    {
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly IProjectImporter _projectImporter;

        /// <summary>
        /// Handling such a file always asks the host to bring the window to the front.
        /// </summary>
        public bool ShouldBringWindowToFront => true;

        public CamtasiaWebCommandLineHandler(IOpenProjectHelper openProjectHelper, IProjectImporter projectImporter)
        {
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
        }

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return _openProjectHelper.HasValidCamtasiaWebProjectExtension(args.FileName);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            // The extension is checked again here, so a file the check rejects is never imported,
            // even if this is called without CanHandleCommandLine first.
            if (_openProjectHelper.HasValidCamtasiaWebProjectExtension(args.FileName))
            {
                _projectImporter.ImportZippedProject(args.FileName);
            }
        }
    }
}
