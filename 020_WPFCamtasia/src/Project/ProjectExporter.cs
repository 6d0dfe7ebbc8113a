/*
 * Drives the export commands from the user's side: it asks for a destination with a save dialog,
 * passes the chosen path to the export manager and records an analytics event. Zip export and
 * collaboration export share WriteZipProject, which prompts, starts the zip and remembers the
 * chosen folder for the next prompt. Collaboration export must first pass a compatibility check.
 * Template export uses its own dialog settings and exports the folder that holds the template
 * project file.
 */
using System;
using System.Windows.Input;
using NeverTranslateNS;
using SystemInterface.IO;
using SystemWrapper.IO;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFSharedFiles.Dialogs;
using WPFCommonViewModel.Command;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCamtasia.Project
{
    public class ProjectExporter : IProjectExporter
    {
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly IProjectExportManager _projectExportManager;
        private readonly IProjectCompatibilityGate _projectCompatibilityGate;
        private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
        private readonly IEditorInterop _editorInterop;
        private readonly string _defaultProjectFolder;
        private readonly IEditorConfig _editorConfig;
        private readonly IDirectory _directory;
        private ICommand _ExportAsZipCommand;
        private ICommand _exportForCollaborationCommand;

        public ProjectExporter(ISaveFileDialogWrapper saveFileDialogWrapper, 
            IProjectExportManager projectExportManager,
            IProjectCompatibilityGate projectCompatibilityGate,
            IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
            IEditorInterop editorInterop,
            GetProjectFolderFunction defaultProjectFolderFunction,
            IEditorConfig editorConfig,
            IDirectory directory)
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _projectExportManager = projectExportManager ?? throw new ArgumentNullException(nameof(projectExportManager));
            _projectCompatibilityGate = projectCompatibilityGate ?? throw new ArgumentNullException(nameof(projectCompatibilityGate));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));

            // The folder function is called once to check that it yields a non-empty path and
            // again to store it, so a bad folder fails construction rather than a later prompt.
            if (defaultProjectFolderFunction is null)
                throw new ArgumentNullException(nameof(defaultProjectFolderFunction));
            if (string.IsNullOrEmpty(defaultProjectFolderFunction()))
                throw new ArgumentException("Project folder cannot be null or empty".NeverTranslate());

            _defaultProjectFolder = defaultProjectFolderFunction();
        }

        /// <summary>
        /// Created on first read and reused afterwards; its can-execute check always returns true.
        /// </summary>
        public ICommand ExportAsZipCommand
        {
            get
            {
                return _ExportAsZipCommand ??
                    (_ExportAsZipCommand = new RelayCommand(ExportAsZip, () => true));
            }
        }

        public ICommand ExportForCollaborationCommand
        {
            get
            {
                return _exportForCollaborationCommand
                       ?? (_exportForCollaborationCommand = new RelayCommand(ExportForCollaboration, () => true));
            }
        }

        private void ExportAsZip()
        {
            if (WriteZipProject())
                _exportedAnalyticsEventTracker.ExportedZippedProject();
        }

        public void ExportTemplate(string templateProjectPath, string defaultFileName)
        {
            // The same wrapper also serves the zip prompt, so a dialog is created before each set
            // of properties is applied; defaultFileName 'Intro' proposes 'Intro.camtemplate'.
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = WPFElementsRes.Properties.Resources.IDS_Export_Template;
            _saveFileDialogWrapper.Filter = string.Format(WPFElementsRes.Properties.Resources.IDS_Template_Filter, "*.camtemplate");
            _saveFileDialogWrapper.FileName = (defaultFileName + ".camtemplate").NeverTranslate();

            if (!_saveFileDialogWrapper.ShowDialog())
                return;

            // The template is exported by folder: 'C:\Templates\Intro\Intro.proj' gives
            // 'C:\Templates\Intro'.
            var templateFolder = System.IO.Path.GetDirectoryName(templateProjectPath);

            _projectExportManager.ProgressExportTemplate(templateFolder, _saveFileDialogWrapper.FileName);

            // Recorded once the export has been started, whatever its later outcome.
            _exportedAnalyticsEventTracker.ExportedTemplate();
        }

        private bool WriteZipProject()
        {
            string filePath = PromptForZipFilename();
            // An empty path means the dialog was dismissed, so nothing is exported and the caller
            // skips its analytics event.
            if (string.IsNullOrEmpty(filePath))
                return false;

            // ProgressExportProjectAsZip is async void, so this call can return before the archive
            // is written; true therefore means a destination was chosen and the export started.
            _projectExportManager.ProgressExportProjectAsZip(filePath, true);

            // The destination folder is kept for the next prompt: 'D:\Exports\Demo.zip' stores
            // 'D:\Exports'.
            _editorConfig.GeneralConfig.MRUZippedProject = new System.IO.FileInfo(filePath).Directory.FullName;
            return true;
        }

        private string PromptForZipFilename()
        {
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = WPFElementsRes.Properties.Resources.IDS_Export_Project_As_Zip;
            _saveFileDialogWrapper.Filter = string.Format(WPFElementsRes.Properties.Resources.IDS_Zip_Filter, "*.zip");
            // The remembered folder is used only while it still exists; otherwise the prompt opens
            // in the default project folder.
            if (_directory.Exists(_editorConfig.GeneralConfig.MRUZippedProject))
                _saveFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), _editorConfig.GeneralConfig.MRUZippedProject);
            else
                _saveFileDialogWrapper.SetInitialDirectory(new PathWrap(), new DirectoryWrap(), _defaultProjectFolder);

            _saveFileDialogWrapper.FileName = GetInitialExportFileName();

            // Returns string.Empty on cancel, which WriteZipProject treats as no selection.
            return _saveFileDialogWrapper.ShowDialog() ? _saveFileDialogWrapper.FileName : string.Empty;
        }

        private void ExportForCollaboration()
        {
            // When the compatibility gate returns false, no dialog is shown and nothing is
            // exported.
            if (!_projectCompatibilityGate.CheckProjectIncompatibilityOnExporting())
                return;

            if (WriteZipProject())
                _exportedAnalyticsEventTracker.ExportedZippedProjectForMac();
        }

        private string GetInitialExportFileName()
        {
            // Suggests the project's own name with a .zip extension, so 'C:\Work\Demo.proj' gives
            // 'Demo.zip'; a project with no file path uses the untitled-project resource text.
            return ((string.IsNullOrEmpty(_editorInterop.GetProjectFilePath()) 
                   ? WPFElementsRes.Properties.Resources.IDS_Untitled_Project
                   : System.IO.Path.GetFileNameWithoutExtension(_editorInterop.GetProjectFilePath())) + ".zip").NeverTranslate();
        }
    }
}
