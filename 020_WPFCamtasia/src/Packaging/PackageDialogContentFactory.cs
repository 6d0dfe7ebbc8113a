/*
 * Builds the export view model for the package dialog. Dependencies shared by every dialog are
 * checked and held at construction. Each call combines them with that dialog's contents and
 * displayer and returns a new ExportPackageContentViewModel. Because that constructor reads the
 * project folder and the recent package folder, each new view model starts from the folder
 * recorded by the last confirmed export. A null contents list or displayer is rejected there with
 * ArgumentNullException, not here.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Packaging
{
    public class PackageDialogContentFactory : IPackageDialogContentFactory
    {
        private readonly LaunchOnlineHelpFunction _launchOnlineHelpFunction;
        private readonly GetProjectFolderFunction _getProjectFolderFunction;
        private readonly GetMRUPackageFolderFunction _getMRUPackageFolderFunction;
        private readonly SetMRUPackageFolderFunction _setMRUPackageFolderFunction;
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;

        public PackageDialogContentFactory(LaunchOnlineHelpFunction launchOnlineHelpFunction,
            GetProjectFolderFunction getProjectFolderFunction,
            GetMRUPackageFolderFunction getMRUPackageFolderFunction,
            SetMRUPackageFolderFunction setMRUPackageFolderFunction,
            ISaveFileDialogWrapper saveFileDialogWrapper)
        {
            _launchOnlineHelpFunction = launchOnlineHelpFunction ?? throw new ArgumentNullException(nameof(launchOnlineHelpFunction));
            _getProjectFolderFunction = getProjectFolderFunction ?? throw new ArgumentNullException(nameof(getProjectFolderFunction));
            _getMRUPackageFolderFunction = getMRUPackageFolderFunction ?? throw new ArgumentNullException(nameof(getMRUPackageFolderFunction));
            _setMRUPackageFolderFunction = setMRUPackageFolderFunction ?? throw new ArgumentNullException(nameof(setMRUPackageFolderFunction));
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
        }

        public ExportPackageContentViewModel CreateExportPackageContentViewModel(IEnumerable<IPackageExportContent> packageExportContents, IPackageDialogDisplayer packageDialogDisplayer)
        {
            // The project-folder function itself is passed, not its value, so the view model calls
            // it once per instance created. The arguments follow the view model constructor's
            // parameter order.
            return new ExportPackageContentViewModel(_launchOnlineHelpFunction,
                _getProjectFolderFunction, _getMRUPackageFolderFunction,
                _setMRUPackageFolderFunction, packageExportContents,
                packageDialogDisplayer, _saveFileDialogWrapper);
        }
    }
}
