/*
 * Lets the user pick a .campackage file, hands it to the package importer, and reports the outcome
 * in a modal dialog. The import runs asynchronously, and its completion or failure comes back
 * through the importer's ImportFinished and ImportFailed events, which are subscribed in the
 * constructor. On success, the dialog lists each item's name under its content title along with
 * whether it was installed, failed or skipped, and an analytics event is recorded.
 */
using System;
using System.Linq;
using System.Windows.Input;
using NeverTranslateNS;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using Path = System.IO.Path;

namespace WPFCamtasia.Packaging
{
    public class PackageImportViewModel : ViewModelBase
    {
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly IPackageImporter _packageImporter;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;
        private ICommand _importCommand;

        public PackageImportViewModel(
            IOpenFileDialogWrapper openFileDialogWrapper, 
            IPackageImporter packageImporter, 
            IReusableDialogWrapper reusableDialogWrapper,
            IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
        {
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _packageImporter = packageImporter ?? throw new ArgumentNullException(nameof(packageImporter));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));

            _packageImporter.ImportFinished += _packageImporter_ImportFinished;
            _packageImporter.ImportFailed += _packageImporter_ImportFailed;
        }

        public ICommand ImportCommand
        {
            get
            {
                // Created once on first access and reused afterward.
                return _importCommand ?? (_importCommand = new RelayCommand(Import));
            }
        }

        private void Import()
        {
            // CreateFileDialog runs first so that Title and Filter are set on the dialog that is
            // about to be shown.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Title = Resources.IDS_Import_Package;
            _openFileDialogWrapper.Filter = string.Format(Resources.IDS_Package_Filter, "*.campackage");

            if (_openFileDialogWrapper.ShowDialog())
            {
                // Not awaited: the command returns at once and the result arrives through the
                // importer events. Cancelling the dialog starts nothing.
                _packageImporter.ImportAsync(_openFileDialogWrapper.FileName);
            }
        }

        private void _packageImporter_ImportFailed(object sender, PackageImportFailedEventArgs e)
        {
            // Only the file name, not the full path, appears in the warning.
            string message = string.Format(Resources.IDS_Import_Package_Failure, Path.GetFileName(e.PackageFileName));
            _reusableDialogWrapper.ShowModal("Camtasia Editor", message, MessageBoxContentImage.Warning);
        }

        private void _packageImporter_ImportFinished(object sender, ImportFinishedEventArgs e)
        {
            string message = string.Format(Resources.IDS_Import_Package_Finished, Path.GetFileName(e.FileName), BuildContentMessage(e.ImportResults));
            _reusableDialogWrapper.ShowModal("Camtasia Editor", message, MessageBoxContentImage.Success);
            // Analytics are recorded only for successful imports, and only after ShowModal
            // returns.
            _importedAnalyticsEventTracker.ImportedPackage();
        }

        /// <summary>
        /// Starts with a newline. For each title that has results, it adds the title and then one
        /// line per item made of the item's name, a space and its status text; every title, empty
        /// or not, then adds a blank line. Example: Themes with A succeeded and B skipped gives
        /// Themes, A followed by the installed text, B followed by the skipped text, and a blank
        /// line. A status outside the three known ones leaves nothing after the name but the space.
        /// </summary>
        private string BuildContentMessage(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<PackageContentImportResult>> results)
        {
            string message = Environment.NewLine;
            foreach (var resultForTitle in results)
            {
                if (resultForTitle.Value.Any())
                {
                    message += resultForTitle.Key + Environment.NewLine;
                }

                foreach (var result in resultForTitle.Value)
                {
                    string wasImportStatusMessage = string.Empty;
                    if (result.Status == PackageImportStatus.Success)
                    {
                        wasImportStatusMessage = Resources.IDS_Packages_Installed;
                    }
                    else if (result.Status == PackageImportStatus.Failure)
                    {
                        wasImportStatusMessage = Resources.IDS_Packages_Failed;
                    }
                    else if (result.Status == PackageImportStatus.Skipped)
                    {
                        wasImportStatusMessage = Resources.IDS_Packages_Skipped;
                    }

                    message += NeverTranslateClass.NeverTranslate(result.ContentName + " " + wasImportStatusMessage) + Environment.NewLine;
                }

                message += Environment.NewLine;
            }

            return message;
        }
    }
}
