/*
 * Drives the export step of the package dialog. It proposes a destination package path and shows a
 * save-file dialog on request. When the user confirms, it stores the chosen path, records its
 * folder as the most recent one and closes the dialog through the displayer with an export result.
 * Every dependency is checked for null up front. The project folder is read once in the
 * constructor and the default destination is computed there too, so DestinationFileName holds a
 * full path before any command runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using WPFCamtasia.Preferenes;
using WPFCommonFiles;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Packaging
{
    public class ExportPackageContentViewModel : ReusableDialogViewModel
    {
        private readonly LaunchOnlineHelpFunction _launchOnlineHelpFunction;
        private readonly GetMRUPackageFolderFunction _getMRUPackageFolderFunction;
        private readonly SetMRUPackageFolderFunction _setMRUPackageFolderFunction;
        private readonly IPackageDialogDisplayer _packageDialogDisplayer;
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        /// <summary>
        /// Cached from the project-folder function at construction and used only when no recent
        /// package folder is recorded.
        /// </summary>
        private readonly string _defaultProjectFolder;
        private ICommand? _exportCommand;

        public ExportPackageContentViewModel(
            LaunchOnlineHelpFunction launchOnlineHelpFunction,
            GetProjectFolderFunction defaultProjectFolderFunction,
            GetMRUPackageFolderFunction getMRUPackageFolderFunction,
            SetMRUPackageFolderFunction setMRUPackageFolderFunction,
            IEnumerable<IPackageExportContent> packageExportContents,
            IPackageDialogDisplayer packageDialogDisplayer,
            ISaveFileDialogWrapper saveFileDialogWrapper)
        {
            _launchOnlineHelpFunction = launchOnlineHelpFunction ?? throw new ArgumentNullException(nameof(launchOnlineHelpFunction));
            _getMRUPackageFolderFunction = getMRUPackageFolderFunction ?? throw new ArgumentNullException(nameof(getMRUPackageFolderFunction));
            _setMRUPackageFolderFunction = setMRUPackageFolderFunction ?? throw new ArgumentNullException(nameof(setMRUPackageFolderFunction));
            _packageDialogDisplayer = packageDialogDisplayer ?? throw new ArgumentNullException(nameof(packageDialogDisplayer));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            PackageExportContents = packageExportContents ?? throw new ArgumentNullException(nameof(packageExportContents));
            if (defaultProjectFolderFunction is null)
            {
                throw new ArgumentNullException(nameof(defaultProjectFolderFunction));
            }

            // Must be assigned before GetDefaultDestinationFileName runs, because that method
            // falls back to this field.
            _defaultProjectFolder = defaultProjectFolderFunction();
            DestinationFileName = GetDefaultDestinationFileName();
        }

        public IEnumerable<IPackageExportContent> PackageExportContents { get; }

        public string DestinationFileName { get; private set; }

        public ICommand ExportCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                return _exportCommand ??= new RelayCommand(OnExportCommand);
            }
        }

        protected override void ShowHelp()
        {
            _launchOnlineHelpFunction(HelpTopics.WindowsPackageExport);
        }

        private string GetDefaultDestinationFileName()
        {
            string mruFolder = _getMRUPackageFolderFunction();
            // A null or empty recent folder both fall back. For example, with no recent folder and
            // a project folder of "C:\Projects" the candidate becomes "C:\Projects\<untitled
            // name>.campackage".
            string destinationFolder = string.IsNullOrEmpty(mruFolder) ? _defaultProjectFolder: mruFolder;

            string loc_DefaultName = Resources.IDS_Untitled_Package;

            string fileNameCandidate = Path.Combine(destinationFolder, $"{loc_DefaultName}.campackage");
            return NeverTranslateNS.NeverTranslateClass.NeverTranslate(fileNameCandidate);
        }

        private void OnExportCommand()
        {
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = Resources.IDS_Export_Project_As_Zip;
            _saveFileDialogWrapper.Filter = $"{string.Format(Resources.IDS_Package_Filter, "*.campackage")}";
            // Only the file-name part of the current destination is pre-filled. Its folder is not
            // passed to the dialog here.
            _saveFileDialogWrapper.FileName = Path.GetFileName(DestinationFileName);

            // On cancel nothing changes: DestinationFileName, the recent folder and the package
            // dialog all stay as they were.
            if (_saveFileDialogWrapper.ShowDialog())
            {
                DestinationFileName = _saveFileDialogWrapper.FileName;
                // This folder becomes the default destination for the next view model, which
                // GetDefaultDestinationFileName computes when it is constructed.
                _setMRUPackageFolderFunction(Path.GetDirectoryName(DestinationFileName));

                _packageDialogDisplayer.DismissWithExport();
            }
        }
    }
}
