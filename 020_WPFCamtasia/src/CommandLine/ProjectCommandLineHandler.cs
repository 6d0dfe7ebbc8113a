/*
 * Handles command lines whose file has a project extension that the open-project helper accepts,
 * and opens that file through the project loader. CanHandleCommandLine checks only the extension.
 * Both dependencies are required and are checked in the constructor.
 */
using Camtasia.IoC;
using System;
using System.IO;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Project;

namespace WPFCamtasia.CommandLine
{
    [Component]
    public class ProjectCommandLineHandler : ICommandLineHandler
    {
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly IProjectLoader _projectLoader;

        public ProjectCommandLineHandler(IOpenProjectHelper openProjectHelper, IProjectLoader projectLoader)
        {
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _projectLoader     = projectLoader     ?? throw new ArgumentNullException(nameof(projectLoader));
        }

        #region ICommandLineHandler

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return _openProjectHelper.HasValidProjectExtension(args.FileName);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            // The second argument is the file name without directory or extension; a path ending
            // in demo.proj gives demo.
            _projectLoader.OpenProject(args.FileName, Path.GetFileNameWithoutExtension(args.FileName));
        }

        #endregion
    }
}
