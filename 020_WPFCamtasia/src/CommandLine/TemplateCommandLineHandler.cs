/*
 * Routes command-line files to one of two template paths. Files with a project-template extension
 * are imported as templates, and files with a template-file extension are opened through the
 * project loader. CanHandleCommandLine accepts either extension, while HandleCommandLine tests the
 * project-template extension first, so a name matching both takes the import path. A single
 * conflict resolver, created in the constructor with both factory flags false, is reused for every
 * import.
 */
using Camtasia.IoC;
using System;
using WPFCamtasia.Project;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Project;

namespace WPFCamtasia.CommandLine
{
    [Component]
    public class TemplateCommandLineHandler : ICommandLineHandler
    {
        private readonly IProjectImporter         _projectImporter;
        private readonly IOpenProjectHelper       _openProjectHelper;
        private readonly IProjectLoader           _projectLoader;
        private readonly IImportConflictResolver  _importConflictResolver;
        private readonly ITemplateManagerLauncher _templateManagerLauncher;

        public TemplateCommandLineHandler(IProjectImporter projectImporter, IOpenProjectHelper openProjectHelper, IProjectLoader projectLoader, IImportConflictResolverFactory importConflictResolverFactory, ITemplateManagerLauncher templateManagerLauncher)
        {
            _projectImporter         = projectImporter         ?? throw new ArgumentNullException(nameof(projectImporter));
            _openProjectHelper       = openProjectHelper       ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _projectLoader           = projectLoader           ?? throw new ArgumentNullException(nameof(projectLoader));
            _templateManagerLauncher = templateManagerLauncher ?? throw new ArgumentNullException(nameof(templateManagerLauncher));

            // The factory is checked separately because only the resolver it creates is stored.
            if (importConflictResolverFactory == null)
                throw new ArgumentNullException(nameof(importConflictResolverFactory));

            _importConflictResolver = importConflictResolverFactory.Create(false, false);
        }

        #region ICommandLineHandler

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return _openProjectHelper.HasValidProjectTemplateExtension(args.FileName) || _openProjectHelper.HasValidTemplateFileExtension(args.FileName);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            if (_openProjectHelper.HasValidProjectTemplateExtension(args.FileName))
            {
                // The third argument is read on each call and is true only while the template
                // manager is not open.
                _projectImporter.ImportFileAsTemplate(args.FileName, _importConflictResolver, !_templateManagerLauncher.IsTemplateManagerOpen);
            }
            else if (_openProjectHelper.HasValidTemplateFileExtension(args.FileName))
            {
                _projectLoader.OpenTemplate(args.FileName);
            }
        }

        #endregion
    }
}
