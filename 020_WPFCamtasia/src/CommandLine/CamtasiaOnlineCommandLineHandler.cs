/*
 * Accepts a command line whose file has a Camtasia Online project extension and imports that file
 * as a zipped project. It asks for the window to be brought to front.
 */
using System;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Project;
using WPFCamtasia.Project;

namespace WPFCamtasia.CommandLine
{
    public class CamtasiaOnlineCommandLineHandler : ICommandLineHandler
    {
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly IProjectImporter _projectImporter;

        public CamtasiaOnlineCommandLineHandler(IOpenProjectHelper openProjectHelper, IProjectImporter projectImporter)
        {
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
        }

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return _openProjectHelper.HasValidCamtasiaOnlineProjectExtension(args.FileName);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            // The extension is tested again here, so a direct call with any other file does
            // nothing.
            var isValidProjectExtension = _openProjectHelper.HasValidCamtasiaOnlineProjectExtension(args.FileName);
            if (isValidProjectExtension)
            {
                _projectImporter.ImportZippedProject(args.FileName);
            }
        }
    }
}
