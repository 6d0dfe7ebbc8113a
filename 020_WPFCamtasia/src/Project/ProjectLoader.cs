/*
 * Opens projects and templates from several sources and starts new projects. Every open goes
 * through OpenProject(fileName, displayName). It rejects the call while a load is in progress or
 * the name is blank, ends the current tool, and lets the editor prepare. It then loads through the
 * load service, timed by PerformanceTracker. After that it records template analytics and
 * publishes ResetToDefaultProjectStateEvent with false. The other entry points only work out a
 * path and a display name, then call it: the open prompt, a plain path, a template path, a
 * downloaded template, and an unpacked project zip. The constructor subscribes to the download
 * mediator and the importer, so those services can trigger an open. StartNewProject publishes the
 * same reset event with true.
 */
using System;
using System.IO;
using System.Linq;
using InteropDependencies;
using NeverTranslateNS;
using Prism.Events;
using SharedManagedTypes;
using WPFCamtasia.Services;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Project;
using WPFCommonFiles.Templates;
using WPFElementsRes.Properties;
using WPFSharedFiles.Performance;

namespace WPFCamtasia.Project
{
    using IToolSwitcher = WPFCommonFiles.Interfaces.IToolSwitcher;

    public class ProjectLoader : IProjectLoader, Interfaces.IProjectManipulator
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IEditorInterop _editorInterop;
        private readonly IOpenProjectHelper _openProjectHelper;
        private readonly ITemplatePopulator _templatePopulator;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
        private readonly IProjectImporter _projectImporter;
        private readonly ITemplateManagerLauncher _templateManagerLauncher;
        private readonly IProjectLoadService _projectLoadService;
        private readonly IEditingStateSignaller _editingStateSignaller;

        public ProjectLoader(IProjectAnalyticsEventTracker projectAnalyticsEventTracker, IToolSwitcher toolSwitcher, IEditorInterop editorInterop, IOpenProjectHelper openProjectHelper, ITemplatePopulator templatePopulator, IAssetServiceDownloadMediator assetServiceDownloadMediator, IReusableDialogWrapper reusableDialogWrapper, IProjectImporter projectImporter, ITemplateManagerLauncher templateManagerLauncher, IProjectLoadService projectLoadService, IEditingStateSignaller editingStateSignaller, IEventAggregator eventAggregator)
        {
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
            _templatePopulator = templatePopulator ?? throw new ArgumentNullException(nameof(templatePopulator));
            _assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _projectImporter = projectImporter ?? throw new ArgumentNullException(nameof(projectImporter));
            _templateManagerLauncher = templateManagerLauncher ?? throw new ArgumentNullException(nameof(templateManagerLauncher));
            _projectLoadService = projectLoadService ?? throw new ArgumentNullException(nameof(projectLoadService));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            // After these subscriptions, a template found after a download, or a zip unpacked by
            // the importer, reaches the handlers below and can open a project.
            _assetServiceDownloadMediator.LocateTemplateRequested += OnLocateTemplateRequested;
            _projectImporter.ProjectZipUnpacked += OnProjectZipUnpacked;
        }

        /// <summary>
        ///     Opens the project from the given file
        /// </summary>
        /// <param name="fileName">Name of file inside project to open, ie. myProject.tscproj</param>
        /// <param name="displayName">The name to show during load</param>
        public bool OpenProject(string fileName, string displayName)
        {
            // This stops re-entry while a load is already in progress. It returns false before the
            // current tool is ended.
            if (_editingStateSignaller.IsProjectLoading)
            {
                return false;
            }

            // A null, empty or whitespace-only name returns false before any editor state changes.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }
            _toolSwitcher.EndCurrentTool();

            // If the editor declines to prepare, the load service is never called and the result
            // is false.
            if (!_editorInterop.PrepareForProjectLoad(fileName))
            {
                return false;
            }

            var loaded = false;
            // The lambda writes the load result into the local variable, so the value survives
            // being run inside the timed call.
            Action track = () => loaded = _projectLoadService.LoadProject(fileName, displayName);
            PerformanceTracker.Track(NeverTranslateClass.NeverTranslate("OpenProject"), track, Path.GetFileName(fileName));

            // The == comparison is ordinal and case-sensitive, so ".TSCTEMPLATE" is not counted.
            // Analytics are recorded whether or not the load succeeded.
            if (Path.GetExtension(fileName) == ".tsctemplate")
            {
                _projectAnalyticsEventTracker.NewFromTemplate();
            }

            // This is published with false after every attempt that gets this far, successful or
            // not. StartNewProject publishes it with true.
            bool canReset = false;
            _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Publish(canReset);
            return loaded;
        }

        /// <summary>
        /// The public method forwards to the explicit interface version and drops its bool result.
        /// </summary>
        public void OpenProject()
        {
            ((Interfaces.IProjectManipulator)this).OpenProject();
        }

        /// <summary>
        /// Reports whether the project chosen in the prompt was opened (false when it was cancelled).
        /// </summary>
        bool Interfaces.IProjectManipulator.OpenProject()
        {
            _toolSwitcher.EndCurrentTool();
            var file = _openProjectHelper.OpenProjectPrompt();
            // A full forced collection runs after the prompt, whether or not a file was chosen.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            // The display name is the file name without its extension; for example
            // "C:\Work\Demo.tscproj" gives "Demo". A null file yields a null name, and OpenProject
            // then returns false at its blank check.
            return OpenProject(file, Path.GetFileNameWithoutExtension(file));
        }

        /// <summary>
        /// Opens the project at the path, shown under its file name.
        /// </summary>
        void Interfaces.IProjectManipulator.OpenProject(string path)
        {
            OpenProject(path, Path.GetFileNameWithoutExtension(path));
        }

        /// <summary>
        /// The recent projects as the editor keeps them, newest first.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<string> Interfaces.IProjectManipulator.GetRecentProjects()
        {
            // Each call copies the editor's list into a new collection, so changes to the returned
            // collection stay in the copy.
            return new System.Collections.ObjectModel.ObservableCollection<string>(_editorInterop.GetRecentProjects());
        }

        public void OpenTemplate(string templateFilePath)
        {
            // If the editor does not confirm that a new project may be opened, nothing happens.
            if (!_editorInterop.VerifyOpeningNewProject())
            {
                return;
            }

            // The display name comes from the template whose full path matches exactly. If no
            // template matches, null is passed through as the display name.
            OpenProject(templateFilePath, _templatePopulator.AvailableTemplates.FirstOrDefault(t => t.TemplateProjectFullPath == templateFilePath)?.TemplateDisplayName);
        }

        private void OnLocateTemplateRequested(object sender, GuidEventArgs args)
        {
            // The download id is mapped to a template path. An empty or null result means there is
            // nothing to open.
            var templateFilePath = _templatePopulator.GetTemplateNameFromDownloadId(args.Guid);
            if (string.IsNullOrEmpty(templateFilePath))
            {
                return;
            }

            // The template is opened only if the user accepts the success dialog.
            if (!_reusableDialogWrapper.ShowModal(string.Format(Resources.IDS_Camtasia_Templates, "Camtasia"),
                string.Format(Resources.IDS_Import_Template_Succeeded, Path.GetFileNameWithoutExtension(templateFilePath), "Camtasia"), Resources.IDS_Start_New_Project_From_Template, MessageBoxContentImage.Success))
            {
                return;
            }

            // OpenTemplate makes its own VerifyOpeningNewProject check before opening.
            OpenTemplate(templateFilePath);
        }

        private void OnProjectZipUnpacked(object sender, OpenProjectEventArgs args)
        {
            if (!_editorInterop.VerifyOpeningNewProject())
            {
                return;
            }

            // For a template, the display name is looked up by exact path and may be null. For any
            // other file, it is the file name without its extension.
            var fileName = Path.GetExtension(args.ProjectFileName) == ".tsctemplate"
                ? _templatePopulator.AvailableTemplates.FirstOrDefault(t => t.TemplateProjectFullPath == args.ProjectFileName)?.TemplateDisplayName
                : Path.GetFileNameWithoutExtension(args.ProjectFileName);

            // The outcome is written back into the event args, so whoever raised
            // ProjectZipUnpacked can read whether the project opened.
            args.IsProjectOpened = OpenProject(args.ProjectFileName, fileName);
        }

        public void NewProjectFromTemplate()
        {
            // OpenTemplate is passed as the callback that the template manager uses to open the
            // chosen template path.
            _templateManagerLauncher.NewProjectFromTemplate(OpenTemplate, string.Empty);
        }

        public void StartNewProject()
        {
            // The reset event with true, and the forced collection, run only when the editor
            // reports that a new project was created.
            if (_editorInterop.NewProject())
            {
                bool canReset = true;
                _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Publish(canReset);
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            }
        }

        public void NewProject()
        {
            StartNewProject();
            // The NewProject analytics event is recorded even when the editor did not create a
            // project.
            _projectAnalyticsEventTracker.NewProject();
        }
    }
}
