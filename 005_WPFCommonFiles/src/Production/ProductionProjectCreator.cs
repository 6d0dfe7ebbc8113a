/*
 * Builds a ProjectInternal from project JSON. CreateProjectForProduction takes the JSON either
 * from the project open in the editor, when no file name is given, or from a media project the
 * exporter gate generates for the named file. It then parses the JSON through
 * CreateProjectFromProjectJson. Any failure on that path is logged and rethrown as
 * ProjectCreationFailedException, with the original exception as its inner exception.
 */
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Production;
using ObsaDex.Luma;
using WPFCommonFiles.Production.Exceptions;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Production
{
    public class ProductionProjectCreator : IProductionProjectCreator
    {
        private readonly IProjectInternalCreator _projectInternalCreator;
        private readonly IEditorInterop _editorInterop;
        private readonly IExporterGate _exporterGate;

        private readonly IErrorLogger _errorLogger;

        public ProductionProjectCreator(IProjectInternalCreator projectInternalCreator, IEditorInterop editorInterop,
            IExporterGate exporterGate, IErrorLogger errorLogger)
        {
            _projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _exporterGate = exporterGate ?? throw new ArgumentNullException(nameof(exporterGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public ProjectInternal CreateProjectFromProjectJson(string projectJson)
        {
            // FromJson is always called with false as its second argument from this class.
            return _projectInternalCreator.FromJson(projectJson, false);
        }

        public ProjectInternal CreateProjectForProduction(string fileName)
        {
            ProjectInternal project = null;

            try
            {
                // Both null and empty file names select the editor's current project.
                var projectJson = string.IsNullOrEmpty(fileName) ? _editorInterop.GetProjectAsString() : _exporterGate.GenerateMediaProject(fileName);

                project = CreateProjectFromProjectJson(projectJson);
            }
            catch (Exception ex)
            {
                // Because every exception is caught, editor, exporter and parse failures all reach
                // the caller as the same wrapped type after logging.
                _errorLogger.LogException(ex);
                throw new ProjectCreationFailedException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unable to create project for production." +
                   "See inner exception for details."), ex);
            }

            return project;
        }
    }
}
