/*
 * Imports project templates and zipped projects by unpacking archives and then telling the rest of
 * the editor about the result. Template imports come from three places: a file dialog command,
 * direct calls, and asset-store downloads raised by the download mediator. Dialog-driven imports
 * run their unpack work on a progress worker. Zipped-project imports first settle a destination
 * folder. That folder is either a fresh temporary directory for online-project archives or one the
 * user confirms in a prompt. The unpacked project file is then offered to ProjectZipUnpacked
 * subscribers, and the project is kept or its folder removed depending on whether they opened it.
 * Every failure ends in one error dialog whose text is chosen from the exception type.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Downloads;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using Prism.Events;
using SharedManagedTypes.Zip;
using SystemInterface.IO;
using WPFCommonFiles;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Events;
using WPFCommonFiles.Project;
using WPFCommonFiles.Storage;
using WPFCommonFiles.Templates;
using WPFCommonFiles.Wrappers;
using WPFCommonFiles.Workers;
using WPFCommonViewModel.Command;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using IApplicationMainWindowWrapper = WPFCommonFiles.Wrappers.IApplicationMainWindowWrapper;

namespace WPFCamtasia.Project
{
	/// <summary>
	/// Holds no mutable state besides the two lazily built commands, so each import call works only
	/// from its arguments and the injected services.
	/// </summary>
	public class ProjectImporter : IProjectImporter
	{
		/// <summary>
		/// Each dependency is null-checked, so a missing registration fails at construction instead
		/// of at first use.
		/// </summary>
		public ProjectImporter(IOpenFileDialogWrapper openFileDialogWrapper, IProjectUnzipper projectUnzipper, IEditorInterop editorInterop, ITemplatePathProvider templatePathProvider, PromptOpenZippedProjectDialogFunction openZippedProjectUserInputFunc, IEditorConfig editorConfig, WPFCommonFiles.Interfaces.IReusableDialogWrapper reusableDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper, ITemplateMediator templateMediator, IAssetServiceDownloadMediator assetServiceDownloadMediator, GetProjectFolderFunction getProjectFolderFunc, IImportConflictResolverFactory importConflictResolverFactory, IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory, WPFCommonFiles.Analytics.IImportedAnalyticsEventTracker importedAnalyticsEventTracker, IDirectory directoryWrapper, IPrepareProjectLoad prepareProjectLoad, ITempDirectoryStorageManager tempDirectoryStorageManager, IOpenProjectHelper openProjectHelper, IEventAggregator eventAggregator)
		{
			_openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
			_projectUnzipper = projectUnzipper ?? throw new ArgumentNullException(nameof(projectUnzipper));
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
			_templatePathProvider = templatePathProvider ?? throw new ArgumentNullException(nameof(templatePathProvider));
			_openZippedProjectUserInputFunc = openZippedProjectUserInputFunc ?? throw new ArgumentNullException(nameof(openZippedProjectUserInputFunc));
			_editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_templateMediator = templateMediator ?? throw new ArgumentNullException(nameof(templateMediator));
			_assetServiceDownloadMediator = assetServiceDownloadMediator ?? throw new ArgumentNullException(nameof(assetServiceDownloadMediator));
			// Subscribing here means asset-store template downloads are handled from the moment
			// the importer exists, with no separate start call.
			_assetServiceDownloadMediator.TemplateDownloaded += OnTemplateDownloaded;
			_getProjectFolderFunc = getProjectFolderFunc ?? throw new ArgumentNullException(nameof(getProjectFolderFunc));
			_importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
			_progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
			_importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));
			_directoryWrapper = directoryWrapper ?? throw new ArgumentNullException(nameof(directoryWrapper));
			_prepareProjectLoad = prepareProjectLoad ?? throw new ArgumentNullException(nameof(prepareProjectLoad));
			_tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
			_openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
		}

		/// <summary>
		/// It is async void because it is an event handler, so the catch-all below is what keeps an
		/// unpack exception from escaping the handler. Every path, success, empty result or
		/// exception, reports back through ImportFinished with the download's Guid.
		/// </summary>
		async void OnTemplateDownloaded(object sender, AssetStoreDownloadBaseEventArgs e)
		{
			try
			{
				// Unpacks with SilentProgress and a freshly created conflict resolver, because no
				// progress window is shown for downloads.
				string newTemplateFilepath = await _projectUnzipper.UnpackTemplateAsync(e.DownloadFileName, _templatePathProvider.FilePath, _importConflictResolverFactory.Create(false), new SilentProgress());
				// An empty or null path from the unpacker counts as a failed import even when no
				// exception was thrown.
				if (string.IsNullOrEmpty(newTemplateFilepath))
				{
					_assetServiceDownloadMediator.ImportFinished(e.Guid, DownloadStatus.ImportFailed, e.DownloadFileName);
				}
				else
				{
					// The template mediator is notified before the download is marked finished.
					_templateMediator.NotifyTemplateDownloaded(newTemplateFilepath, e.Guid);
					_assetServiceDownloadMediator.ImportFinished(e.Guid, DownloadStatus.Downloaded, e.DownloadFileName);
				}
			}
			catch
			{
				_assetServiceDownloadMediator.ImportFinished(e.Guid, DownloadStatus.ImportFailed, e.DownloadFileName);
			}
		}


		/// <summary>
		/// Built on first access and then reused; the predicate always allows execution.
		/// </summary>
		public ICommand ImportProjectAsTemplateCommand => _importProjectAsTemplateCommand ?? (_importProjectAsTemplateCommand = new RelayCommand(ImportAsTemplate, () => true));

		/// <summary>
		/// Raised with a path to open. That path is a template after a confirmed template import,
		/// or a project file after a zipped project unpacks. For zipped projects, handlers report
		/// back through the event args whether the project was opened.
		/// </summary>
		public event EventHandler<OpenProjectEventArgs> ProjectZipUnpacked;

		void ImportAsTemplate()
		{
			// The dialog has to be created before Title and Filter are set, or those settings
			// would have no dialog to apply to.
			_openFileDialogWrapper.CreateFileDialog();

			_openFileDialogWrapper.Title = WPFElementsRes.Properties.Resources.IDS_New_Project_Template;

			_openFileDialogWrapper.Filter = string.Format(WPFElementsRes.Properties.Resources.IDS_Project_Template_Filter, "*.camtemplate");

			// ShowDialog returns a nullable bool, so only an explicit false cancels here, while a
			// null result goes on to import.
			if (_openFileDialogWrapper.ShowDialog() == false)
			{
				return;
			}

			// Passes false so the user is not asked afterwards whether to start a new project from
			// the template.
			ImportFileAsTemplate(_openFileDialogWrapper.FileName, _importConflictResolverFactory.Create(false), false);
		}

		public void ImportFileAsTemplate(string filePath, IImportConflictResolver importConflictResolver, bool giveOptionToOpenTemplate = true)
		{
			string newTemplateFilepath = ImportTemplate(filePath, importConflictResolver);
			// An empty result means nothing was imported or the failure was already shown, so no
			// analytics event or success dialog follows.
			if (string.IsNullOrEmpty(newTemplateFilepath))
			{
				return;
			}

			_importedAnalyticsEventTracker.ImportedTemplate();

			// Because of the short-circuit, the success dialog is only shown when
			// giveOptionToOpenTemplate is true. ShowModal's result decides whether the template is
			// opened.
			if (giveOptionToOpenTemplate && _reusableDialogWrapper.ShowModal(string.Format(WPFElementsRes.Properties.Resources.IDS_Camtasia_Templates, "Camtasia"), string.Format(WPFElementsRes.Properties.Resources.IDS_Import_Template_Succeeded, Path.GetFileNameWithoutExtension(filePath), "Camtasia"), WPFElementsRes.Properties.Resources.IDS_Start_New_Project_From_Template, MessageBoxContentImage.Information))
			{
				ProjectZipUnpacked?.Invoke(this, new OpenProjectEventArgs(newTemplateFilepath));
			}
		}

		/// <summary>
		/// Returns the value the queued work stores in importedTemplateName. It starts as an empty
		/// string, which callers read as nothing imported. Exceptions are reported through
		/// HandleFailure inside the work item rather than thrown to the caller.
		/// </summary>
		public string ImportTemplate(string filePath, IImportConflictResolver importConflictResolver)
		{
			IAsynchronousWorker worker = _progressAsynchronousWorkerFactory.Create();

			string importedTemplateName = string.Empty;
			worker.AddWork(async () =>
			{
				try
				{
					importedTemplateName = await ImportTemplateFileAsync(filePath, importConflictResolver, worker.Progress);
				}
				catch (Exception e)
				{
					HandleFailure(e, filePath);
				}
			}, WPFElementsRes.Properties.Resources.IDS_Unpacking_Project_Files);

			worker.DoWorkAsync(WPFElementsRes.Properties.Resources.IDS_Import_Project, false);

			return importedTemplateName;
		}

		/// <summary>
		/// Unlike ImportTemplate, no worker or error dialog is involved. Exceptions propagate to
		/// the awaiting caller, and success is reduced to whether a non-empty template path came
		/// back.
		/// </summary>
		public async Task<bool> ImportTemplateAsync(string filePath, IImportConflictResolver importConflictResolver, IProgress<double> progress)
		{
			return !string.IsNullOrEmpty(await ImportTemplateFileAsync(filePath, importConflictResolver, progress));
		}

		async Task<string> ImportTemplateFileAsync(string filePath, IImportConflictResolver importConflictResolver, IProgress<double> progress)
		{
			string newTemplateName = await _projectUnzipper.UnpackTemplateAsync(filePath, _templatePathProvider.FilePath, importConflictResolver, progress);
			// A null path is turned into an empty string so callers only have to check one value.
			if (string.IsNullOrEmpty(newTemplateName))
			{
				newTemplateName = string.Empty;
			}
			
			// Runs after any non-throwing unpack, including one that produced no template, so
			// template lists refresh either way.
			_templateMediator.NotifyTemplatesChanged();

			return newTemplateName;
		}

		public ICommand ImportZippedProjectCommand => _importZippedProjectCommand ?? (_importZippedProjectCommand = new RelayCommand(ImportZippedProject, () => true));

		public void ImportZippedProject()
		{
			// Passes an empty source path to the overload that builds the view model.
			ImportZippedProject(string.Empty);
		}

		public void ImportZippedProject(string sourceFilePath)
		{
			// The suggested destination comes from GetDestinationFolder, so it is the last used
			// zipped-project folder when one is stored.
			ImportProjectAsZipContentViewModel importZippedProjectViewModel = new ImportProjectAsZipContentViewModel(GetDestinationFolder(), _openFileDialogWrapper, new SelectDirectoryNativeDialogWrapper(_editorInterop), sourceFilePath);

			ImportZippedProject(importZippedProjectViewModel);
		}

		void ImportZippedProject(ImportProjectAsZipContentViewModel importZippedProjectViewModel)
		{
			// Online-project archives skip the destination prompt entirely and are unpacked into a
			// new temporary directory instead.
			bool isSourceFromCamtasiaOnline = _openProjectHelper.HasValidCamtasiaOnlineProjectExtension(importZippedProjectViewModel.SourceFileName);
			if (isSourceFromCamtasiaOnline)
			{
				// If preparing for a project load returns false, the import stops before any
				// directory is created or work is queued.
				if (!_prepareProjectLoad.PrepareForProjectLoad())
				{
					return;
				}

				string destinationProjectFolder = _tempDirectoryStorageManager.CreateDirectory();
				importZippedProjectViewModel.DestinationFolderName = destinationProjectFolder;
			}
			else if (!_openZippedProjectUserInputFunc(importZippedProjectViewModel))
			{
				return;
			}

			IAsynchronousWorker worker = _progressAsynchronousWorkerFactory.Create();
			// The work item calls ImportZippedProjectAsync, which catches its own exceptions, so
			// the worker does not receive failures from it.
			worker.AddWork(() => ImportZippedProjectAsync(importZippedProjectViewModel, worker.Progress), WPFElementsRes.Properties.Resources.IDS_Unpacking_Project_Files);
			worker.DoWorkAsync(WPFElementsRes.Properties.Resources.IDS_Import_Project, false);

			// The main window is focused right after the worker is started.
			_applicationMainWindowWrapper.Focus();
		}

		async Task ImportZippedProjectAsync(ImportProjectAsZipContentViewModel importZippedProjectViewModel, IProgress<double> progress)
		{
			try
			{
				string projectFilePath = await _projectUnzipper.UnpackProjectAsync(importZippedProjectViewModel.SourceFileName, importZippedProjectViewModel.DestinationFolderName, progress);
				// An empty project path ends the import quietly, with no event raised and no error
				// shown.
				if (string.IsNullOrEmpty(projectFilePath))
				{
					return;
				}

				if (_openProjectHelper.HasValidCamtasiaOnlineProjectExtension(importZippedProjectViewModel.SourceFileName))
				{
					_importedAnalyticsEventTracker.ImportedCamtasiaOnlineProject();
				}
				else
				{
					// Only user-chosen destinations are remembered. Temporary folders used for
					// online archives are never stored as the most recent zipped-project folder.
					_editorConfig.GeneralConfig.MRUZippedProject = importZippedProjectViewModel.DestinationFolderName;
				}

				OpenProjectEventArgs data = new OpenProjectEventArgs(projectFilePath);
				ProjectZipUnpacked?.Invoke(this, data);

				// IsProjectOpened is read after the event handlers have run. If none set it, the
				// unpacked folder is passed to DeleteProjectDirectory.
				if (data.IsProjectOpened)
				{
					_editorInterop.UpdateProjectFileToBeStandalone(data.ProjectFileName);
					_eventAggregator.GetEvent<ImportedZippedProjectEvent>().Publish(importZippedProjectViewModel.SourceFileName);
				}
				else
				{
					DeleteProjectDirectory(data.ProjectFileName);
				}
			}
			catch (Exception e)
			{
				HandleFailure(e, importZippedProjectViewModel.SourceFileName);
			}
		}


		/// <summary>
		/// Deletes recursively only when the containing folder's own name ends with ".tscproj". For
		/// example, "C:\out\Demo.tscproj\project.tscproj" removes "C:\out\Demo.tscproj", while
		/// "C:\out\Demo\Demo.tscproj" leaves "C:\out\Demo" in place. IO errors during the delete
		/// are ignored.
		/// </summary>
		void DeleteProjectDirectory(string currentProjectFilepath)
		{
			try
			{
				string folderPath = Path.GetDirectoryName(currentProjectFilepath);
				if (folderPath.EndsWith(".tscproj"))
				{
					_directoryWrapper.Delete(folderPath, true);
				}
			}
			catch (IOException)
			{
			}
		}

		/// <summary>
		/// Picks the message by exception type and falls back to the general zip error. Only the
		/// file name is formatted into the message, so "C:\in\demo.zip" appears as "demo.zip".
		/// </summary>
		void HandleFailure(Exception exception, string archiveName)
		{
			string errorMessage = WPFElementsRes.Properties.Resources.IDS_Import_Zip_Error;
			if (exception is InvalidZippedProjectException)
			{
				errorMessage = WPFElementsRes.Properties.Resources.IDS_Unzip_No_Project_File;
			}
			else if (exception is UnableToReplaceTemplateException)
			{
				errorMessage = WPFElementsRes.Properties.Resources.IDS_Unable_To_Override_Template;
			}

			_reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(errorMessage, Path.GetFileName(archiveName)), MessageBoxContentImage.Error);
		}


		/// <summary>
		/// A non-empty stored folder wins; otherwise the default project folder function supplies
		/// the destination.
		/// </summary>
		string GetDestinationFolder()
		{
			if (!string.IsNullOrEmpty(_editorConfig.GeneralConfig.MRUZippedProject))
			{
				return _editorConfig.GeneralConfig.MRUZippedProject;
			}
			else
			{
				return _getProjectFolderFunc();
			}
		}

		/// <summary>
		/// Assigned once in the constructor and never null afterwards.
		/// </summary>
		readonly IOpenFileDialogWrapper _openFileDialogWrapper;
		readonly IProjectUnzipper _projectUnzipper;
		readonly ITemplatePathProvider _templatePathProvider;
		readonly IEditorInterop _editorInterop;
		readonly PromptOpenZippedProjectDialogFunction _openZippedProjectUserInputFunc;
		readonly IEditorConfig _editorConfig;
		readonly WPFCommonFiles.Interfaces.IReusableDialogWrapper _reusableDialogWrapper;
		readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
		readonly ITemplateMediator _templateMediator;
		readonly IAssetServiceDownloadMediator _assetServiceDownloadMediator;
		readonly GetProjectFolderFunction _getProjectFolderFunc;
		readonly IImportConflictResolverFactory _importConflictResolverFactory;
		readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
		readonly WPFCommonFiles.Analytics.IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;
		readonly IDirectory _directoryWrapper;
		readonly IPrepareProjectLoad _prepareProjectLoad;
		readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
		readonly IOpenProjectHelper _openProjectHelper;
		readonly IEventAggregator _eventAggregator;


		/// <summary>
		/// Backing fields for the two command properties, filled on first access.
		/// </summary>
		ICommand _importProjectAsTemplateCommand;

		ICommand _importZippedProjectCommand;
	}
}
