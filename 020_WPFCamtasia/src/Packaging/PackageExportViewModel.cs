/*
 * Runs the package export command. It asks each export content to prepare its data, then shows a
 * modal dialog built from those contents. If the dialog is accepted, it hands the chosen
 * destination and the same contents to the exporter. The exporter reports back through events
 * subscribed in the constructor: a success reveals the written file, and a failure shows an error
 * box. The dialog displayer is also passed into the dialog's view model, which lets that view
 * model close the dialog with an accepted result.
 */
using System.Windows.Input;
using SharedManagedTypes.IOHelpers;
using WPFElementsRes.Properties;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Packaging
{
    public class PackageExportViewModel : ViewModelBase
    {
        private readonly IPackageDialogContentFactory _packageDialogContentFactory;
        private readonly IPackageDialogDisplayer _packageDialogDisplayer;
        private readonly IPackageExporter _packageExporter;
        private readonly IPackageContentProvider _packageContentProvider;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IFileLocator _fileLocator;
        private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
        private ICommand _exportCommand;
        public PackageExportViewModel(
            IPackageDialogContentFactory packageDialogContentFactory,
            IPackageDialogDisplayer packageDialogDisplayer,
            IPackageExporter packageExporter,
            IPackageContentProvider packageContentProvider,
            IReusableDialogWrapper reusableDialogWrapper,
            IFileLocator fileLocator,
            IExportedAnalyticsEventTracker exportedAnalyticsEventTracker
            )
        {
            _packageDialogContentFactory = packageDialogContentFactory ?? throw new System.ArgumentNullException(nameof(packageDialogContentFactory));
            _packageDialogDisplayer = packageDialogDisplayer ?? throw new System.ArgumentNullException(nameof(packageDialogDisplayer));
            _packageExporter = packageExporter ?? throw new System.ArgumentNullException(nameof(packageExporter));
            _packageContentProvider = packageContentProvider ?? throw new System.ArgumentNullException(nameof(packageContentProvider));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new System.ArgumentNullException(nameof(reusableDialogWrapper));
            _fileLocator = fileLocator ?? throw new System.ArgumentNullException(nameof(fileLocator));
            _exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new System.ArgumentNullException(nameof(exportedAnalyticsEventTracker));
            // These handlers are subscribed once here, so every export this view model starts
            // reports through them, whatever file it targets.
            _packageExporter.PackageExportSucceeded += _packageExporter_PackageExportSucceeded;
            _packageExporter.PackageExportFailed += _packageExporter_PackageExportFailed;
        }

        private void _packageExporter_PackageExportFailed(object sender, PackageExportCompletedEventArgs e)
        {
            // Only the file name, not the full path, goes into the error message.
            _reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(Resources.IDS_Package_Failed_To_Export, System.IO.Path.GetFileName(e.PackageFilePath)), MessageBoxContentImage.Error);
        }

        private void _packageExporter_PackageExportSucceeded(object sender, PackageExportCompletedEventArgs e)
        {
            _fileLocator.LocateFile(e.PackageFilePath);
        }

        /// <summary>
        /// The command is built on first access, and the same instance is returned on every later
        /// access.
        /// </summary>
        public ICommand ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand(Export));

        private void Export()
        {
            var exportContents = _packageContentProvider.PackageExportContents;

            foreach (var exportContent in exportContents)
            {
                // Data is generated before the dialog is created, so the dialog's view model
                // receives contents that are already prepared.
                exportContent.GeneratePackageContentData();
            }

            var dialogContent = _packageDialogContentFactory.CreateExportPackageContentViewModel(exportContents, _packageDialogDisplayer);

            if (_packageDialogDisplayer.DisplayExportPackageDialog(dialogContent))
            {
                // Export only starts the packaging work and then returns. The analytics call below
                // therefore records that an export was started, not that it finished. A dismissed
                // dialog records nothing.
                _packageExporter.Export(dialogContent.DestinationFileName, exportContents);
                _exportedAnalyticsEventTracker.ExportedPackage();
            }
        }
    }
}
